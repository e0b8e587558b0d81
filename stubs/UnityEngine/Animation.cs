// Stand-in for the Unity engine's legacy Animation: named clips with a length, a wrap mode and
// events. Clips move no object; a clip starting is printed and its events are sent with
// SendMessage, as the engine's animation events are.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class AnimationState {
		public string name;
		public float length;
		public WrapMode wrapMode;
		public float time;
		public float speed = 1;
		internal bool playing;
		internal (float time, string method)[] events;

		public float normalizedTime {
			get { return time / length; }
			set { time = value * length; }
		}
	}

	public class Animation : Behaviour {
		/// <summary>
		/// The clip Play() plays: the first one added, unless set.
		/// </summary>
		public string clip;
		public WrapMode wrapMode;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState AddClip(string name, float length, WrapMode wrapMode = WrapMode.Default, params (float time, string method)[] events) {
			if (clip == null) clip = name;
			return states[name] = new AnimationState { name = name, length = length, wrapMode = wrapMode, events = events };
		}

		public AnimationState this[string name] {
			get { return states[name]; }
		}

		public bool Play() {
			return Play(clip);
		}

		/// <summary>
		/// Stops the other clips and plays this one on from its current time.
		/// </summary>
		public bool Play(string name) {
			foreach (AnimationState s in states.Values) {
				if (s.name != name) Halt(s);
			}
			if (!states[name].playing) Engine.Print(gameObject.name + " plays " + name);
			states[name].playing = true;
			return true;
		}

		public void Stop() {
			foreach (AnimationState s in states.Values) Halt(s);
		}

		public void Sample() {
		}

		public bool IsPlaying(string name) {
			return states[name].playing;
		}

		internal void Advance(float seconds) {
			foreach (AnimationState s in states.Values.ToList()) {
				if (!s.playing) continue;
				float from = s.time;
				float to = from + seconds * s.speed;
				List<string> passed = s.events.Where(e => s.speed >= 0 ? e.time > from && e.time <= to : e.time < from && e.time >= to).Select(e => e.method).ToList();
				if ((s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode) == WrapMode.Loop) {
					s.time = (to % s.length + s.length) % s.length;
				} else if (to > s.length || to < 0) {
					Halt(s);
				} else {
					s.time = to;
				}
				foreach (string method in passed) gameObject.SendMessage(method);
			}
		}

		static void Halt(AnimationState s) {
			s.playing = false;
			s.time = 0;
		}
	}

	public enum WrapMode {
		Default = 0,
		Once = 1,
		Loop = 2
	}
}
