// Stand-in for FMOD Studio's API: results, event callbacks and event instances. Nothing is heard:
// a sound starting is printed, and playback only moves a position that passes timeline markers.
using System;

namespace FMOD {
	public enum RESULT {
		OK
	}
}

namespace FMOD.Studio {
	[Flags]
	public enum EVENT_CALLBACK_TYPE {
		TIMELINE_MARKER = 1,
		PLUGIN_DESTROYED = 2
	}

	public enum STOP_MODE {
		IMMEDIATE
	}

	public delegate RESULT EVENT_CALLBACK(EVENT_CALLBACK_TYPE type, IntPtr eventInstance, IntPtr parameters);

	public class EventInstance {
		readonly string path;
		double position;
		float pitch = 1;
		bool playing;
		EVENT_CALLBACK callback;
		EVENT_CALLBACK_TYPE callbackMask;

		internal EventInstance(string path) {
			this.path = path;
		}

		public RESULT start() {
			position = 0;
			playing = true;
			UnityEngine.Engine.Print("sound " + path);
			return RESULT.OK;
		}

		public RESULT stop(STOP_MODE mode) {
			playing = false;
			return RESULT.OK;
		}

		public RESULT release() {
			FMODUnity.RuntimeManager.Release(this);
			return RESULT.OK;
		}

		public RESULT setPitch(float value) {
			pitch = value;
			return RESULT.OK;
		}

		public RESULT setParameterValue(string name, float value) {
			UnityEngine.Engine.Print("sound " + path + " " + name + " " + value);
			return RESULT.OK;
		}

		public RESULT setCallback(EVENT_CALLBACK cb, EVENT_CALLBACK_TYPE mask) {
			callback = cb;
			callbackMask = mask;
			return RESULT.OK;
		}

		/// <summary>
		/// Moves playback by the frame's time x pitch and calls back for each marker passed, from a
		/// thread of its own, as FMOD's update thread does.
		/// </summary>
		internal void Advance(float seconds) {
			if (!playing) return;
			double from = position;
			position += seconds * pitch;
			float spacing;
			if (callback == null || (callbackMask & EVENT_CALLBACK_TYPE.TIMELINE_MARKER) == 0 || !FMODUnity.RuntimeManager.bankMarkers.TryGetValue(path, out spacing)) return;
			for (long n = (long) (from / spacing) + 1; n * spacing <= position; n++) {
				System.Threading.Tasks.Task.Factory.StartNew(() => callback(EVENT_CALLBACK_TYPE.TIMELINE_MARKER, IntPtr.Zero, IntPtr.Zero), System.Threading.Tasks.TaskCreationOptions.LongRunning).Wait();
			}
		}
	}
}
