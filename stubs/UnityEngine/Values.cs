// Stand-in for the Unity engine's value types and enums, as far as src/ and player/ use them.
namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 one {
			get { return new Vector3(1, 1, 1); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString() {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public static bool operator ==(Rect a, Rect b) {
			return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
		}

		public static bool operator !=(Rect a, Rect b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return other is Rect && this == (Rect) other;
		}

		public override int GetHashCode() {
			return (x, y, width, height).GetHashCode();
		}

		public override string ToString() {
			return "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")";
		}
	}

	public struct Color {
		public float r, g, b, a;

		public static Color red {
			get { return new Color { r = 1, a = 1 }; }
		}

		public static Color yellow {
			// This stub's yellow is (1, 1, 0, 1), unlike Unity's Color.yellow, which is (1, 0.92,
			// 0.016, 1).
			get { return new Color { r = 1, g = 1, a = 1 }; }
		}
	}

	public enum KeyCode {
		None,
		Space,
		UpArrow,
		DownArrow,
		RightArrow,
		LeftArrow
	}

	public enum ScreenOrientation {
		LandscapeLeft
	}
}
