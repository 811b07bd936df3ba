// Stand-in for Unity's math types. Quaternion keeps its Euler angles and turns vectors in Unity's
// order: about z, then x, then y.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }

		public override string ToString () { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion {
		Vector3 euler;

		public static Quaternion Euler (float x, float y, float z) {
			Quaternion q;
			q.euler = new Vector3(Mathf.Repeat(x, 360), Mathf.Repeat(y, 360), Mathf.Repeat(z, 360));
			return q;
		}

		/// <summary>
		/// Gives back the angles as given, wrapped into [0, 360), unlike Unity, which derives them
		/// from the rotation and may return an equivalent triple.
		/// </summary>
		public Vector3 eulerAngles { get { return euler; } }

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			double a = q.euler.z * Math.PI / 180, b = q.euler.x * Math.PI / 180, c = q.euler.y * Math.PI / 180;
			Vector3 z = new Vector3((float)(v.x * Math.Cos(a) - v.y * Math.Sin(a)), (float)(v.x * Math.Sin(a) + v.y * Math.Cos(a)), v.z);
			Vector3 x = new Vector3(z.x, (float)(z.y * Math.Cos(b) - z.z * Math.Sin(b)), (float)(z.y * Math.Sin(b) + z.z * Math.Cos(b)));
			return new Vector3((float)(x.x * Math.Cos(c) + x.z * Math.Sin(c)), x.y, (float)(-x.x * Math.Sin(c) + x.z * Math.Cos(c)));
		}
	}

	public static class Mathf {
		public static float Round (float f) { return (float)Math.Round(f); }

		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }

		public static float LerpAngle (float a, float b, float t) {
			float delta = Repeat(b - a, 360);
			if (delta > 180) delta -= 360;
			return a + delta * Math.Clamp(t, 0, 1);
		}

		internal static float Repeat (float t, float length) { return t - (float)Math.Floor(t / length) * length; }

		/// <summary>In degrees.</summary>
		internal static float Atan2 (float y, float x) { return (float)(Math.Atan2(y, x) * 180 / Math.PI); }
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		/// <summary>Rays from ScreenPointToRay run along +z: the nearest enabled box of an active object
		/// that holds the ray's x and y is hit.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (BoxCollider c in Engine.Colliders()) {
				Vector3 min = c.Min, max = c.Max;
				// ray.direction is ignored here, unlike Unity, which casts along it; of colliders
				// with equal min.z, the first found is kept.
				if (ray.origin.x >= min.x && ray.origin.x <= max.x && ray.origin.y >= min.y && ray.origin.y <= max.y && min.z < nearest) {
					nearest = min.z;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}
}
