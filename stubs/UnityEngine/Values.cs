// Stand-in for the Unity engine's value types and helpers (not Unity itself): only the members
// the app's scripts call.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 one {
			get { return new Vector2(1, 1); }
		}

		public static Vector2 operator *(Vector2 v, float d) {
			return new Vector2(v.x * d, v.y * d);
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one {
			get { return new Vector3(1, 1, 1); }
		}

		public static Vector3 operator *(Vector3 v, float d) {
			return new Vector3(v.x * d, v.y * d, v.z * d);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white {
			get { return new Color(1, 1, 1, 1); }
		}

		// 0 is red, 1 green, 2 blue and 3 alpha.
		public float this[int index] {
			// Any index other than 0, 1 or 2 gives alpha here, whereas Unity's Color indexer
			// throws for an index outside 0 to 3.
			get { return index == 0 ? r : index == 1 ? g : index == 2 ? b : a; }
		}
	}

	public static class Mathf {
		public static float Floor(float f) {
			return (float)Math.Floor(f);
		}

		public static int FloorToInt(float f) {
			return (int)Math.Floor(f);
		}

		public static int CeilToInt(float f) {
			return (int)Math.Ceiling(f);
		}
	}

	public static class Time {
		/// <summary>
		/// Fixed at 0.02 and read-only here, while Unity lets scripts set the fixed timestep.
		/// </summary>
		public static float fixedDeltaTime {
			get { return 0.02f; }
		}

		public static float deltaTime { get; internal set; }
	}

	public class WaitForSeconds {
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds) {
			m_seconds = seconds;
		}
	}

	public class ContextMenuAttribute : Attribute {
		public ContextMenuAttribute(string itemName) {
		}
	}

	// The player log is standard error.
	public static class Debug {
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Console.Error.WriteLine("Warning: " + message);
		}
	}
}
