// Stand-in for FMOD's Unity integration: the runtime manager that makes and drives event instances,
// the placeholder bank the scene fills, and the event emitter component.
using System.Collections.Generic;
using FMOD.Studio;
using UnityEngine;

namespace FMODUnity {
	public class RuntimeManager : MonoBehaviour {
		/// <summary>
		/// The placeholder bank: seconds of music between timeline markers, by event path.
		/// </summary>
		public static readonly Dictionary<string, float> bankMarkers = new Dictionary<string, float>();
		static RuntimeManager manager;
		readonly List<EventInstance> instances = new List<EventInstance>();

		public static EventInstance CreateInstance(string path) {
			if (manager == null || manager.destroyed) manager = new GameObject("RuntimeManager").AddComponent<RuntimeManager>();
			EventInstance instance = new EventInstance(path);
			manager.instances.Add(instance);
			return instance;
		}

		/// <summary>
		/// A released instance is driven no more.
		/// </summary>
		internal static void Release(EventInstance instance) {
			if (manager != null) manager.instances.Remove(instance);
		}

		void Update() {
			foreach (EventInstance instance in instances.ToArray()) instance.Advance(Time.deltaTime);
		}
	}

	public class StudioEventEmitter : MonoBehaviour {
		public string Event;

		public void Play() {
			Engine.Print("sound " + Event);
		}
	}
}
