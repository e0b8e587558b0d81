// Stand-in for the Unity engine's objects: game objects, components, transforms, renderers,
// particles and cameras, as far as src/ and player/ use them. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// This stub destroys at once, calling OnDestroy during the call, where Unity waits until
		/// the current frame's update loop is over.
		/// </summary>
		public static void Destroy(Object obj) {
			Component component = obj as Component;
			if (component != null) {
				component.gameObject.components.Remove(component);
				component.Drop();
				return;
			}
			GameObject go = (GameObject) obj;
			foreach (GameObject o in Engine.objects.ToArray()) {
				if (o.transform.IsUnder(go.transform)) {
					Engine.objects.Remove(o);
					foreach (Component c in o.components) c.Drop();
				}
			}
			Engine.Print(go.name + " destroyed");
		}

		/// <summary>
		/// A copy of the object with copies of its components, unparented, at the given place.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			// Only this object's components are copied, shallowly, and its children are not, where
			// Unity copies the whole hierarchy and points references within it at the copies;
			// Awake then waits for the next Frame.
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.components.Clear();
			foreach (Component c in original.components) {
				Component k = (Component) c.MemberwiseClone();
				k.gameObject = copy;
				k.awoken = k.begun = false;
				copy.components.Add(k);
			}
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.parent = null;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.active = original.active;
			return copy;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; internal set; }

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Unlike Unity, no OnEnable or OnDisable is sent here.
		/// </summary>
		public void SetActive(bool value) {
			if (active == value) return;
			active = value;
			Engine.Print(name + (value ? " shown" : " hidden"));
		}

		public T AddComponent<T>() where T : Component {
			T c = (T) System.Activator.CreateInstance(typeof(T));
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() {
			return Engine.objects.Where(o => o.activeInHierarchy && o.transform.IsUnder(transform)).SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		public void SendMessage(string methodName) {
			foreach (Component c in components.ToArray()) Engine.Call(c, methodName);
		}

		public static GameObject Find(string name) {
			if (System.Environment.CurrentManagedThreadId != Engine.mainThread) throw new System.InvalidOperationException("Find can only be called from the main thread.");
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		internal bool awoken, begun, destroyed;

		public GameObject gameObject { get; internal set; }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		internal void Drop() {
			destroyed = true;
			Engine.Call(this, "OnDestroy");
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	/// <summary>
	/// Position only follows the parent; rotation and scale are kept, not composed.
	/// </summary>
	public class Transform : Component {
		Transform mParent;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return mParent; }
			set {
				Vector3 p = position;
				mParent = value;
				position = p;
			}
		}

		public Vector3 position {
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}

		internal bool IsUnder(Transform t) {
			for (Transform p = this; p != null; p = p.mParent) {
				if (p == t) return true;
			}
			return false;
		}
	}

	public class Renderer : Component {
		bool mEnabled = true;

		public bool enabled {
			get { return mEnabled; }
			set {
				if (mEnabled != value) Engine.Print(name + (value ? " sprite shown" : " sprite hidden"));
				mEnabled = value;
			}
		}
	}

	public class SpriteRenderer : Renderer {
	}

	public class ParticleSystem : Component {
		public void Emit(int count) {
			Engine.Print(name + " emits " + count + " particles");
		}
	}

	/// <summary>
	/// Orthographic: its position is the screen's centre, orthographicSize half the screen's height.
	/// </summary>
	public class Camera : Behaviour {
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		/// <summary>
		/// Gives the first camera of any object, even a hidden or disabled one, where Unity gives
		/// the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main {
			get { return Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			float pixels = Screen.height / (2 * orthographicSize);
			Vector3 c = transform.position;
			return new Vector3(Screen.width / 2f + (p.x - c.x) * pixels, Screen.height / 2f + (p.y - c.y) * pixels, p.z - c.z);
		}
	}

	public class ExecuteInEditMode : System.Attribute {
	}

	public class RequireComponent : System.Attribute {
		public RequireComponent(System.Type type) {
		}
	}

	public class AddComponentMenu : System.Attribute {
		public AddComponentMenu(string menuName) {
		}
	}
}
