// Stand-in for the Unity engine's value types and maths (Vector3, Quaternion, Color, Mathf,
// Random, Ray): only what the game's scripts call.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 (float x, float y) : this(x, y, 0f) {
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		/// <summary>Equal when closer than 1e-5, as the engine compares.</summary>
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode () { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }

		public static Vector3 Scale (Vector3 a, Vector3 b) {
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Mathf.Clamp01(t);
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0f ? target : current + d / m * maxDistanceDelta;
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public override string ToString () {
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	/// <summary>A turn kept as its Euler angles; the game only builds, copies and reads them.</summary>
	public struct Quaternion {
		internal Vector3 euler;

		public static Quaternion identity { get { return new Quaternion(); } }
		/// <summary>
		/// Gives back the angles exactly as they were passed to Euler, so Euler(0, 0, -90) reads
		/// (0, 0, -90) here, where the engine reads (0, 0, 270). A default new Quaternion() is the
		/// identity here, while in the engine it is all zeros.
		/// </summary>
		public Vector3 eulerAngles { get { return euler; } }

		public static Quaternion Euler (Vector3 euler) {
			return new Quaternion { euler = euler };
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

		public static Color Lerp (Color a, Color b, float t) {
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		/// <summary>Equal when closer than 1e-5, as the engine compares.</summary>
		public static bool operator == (Color x, Color y) {
			float dr = x.r - y.r, dg = x.g - y.g, db = x.b - y.b, da = x.a - y.a;
			return dr * dr + dg * dg + db * db + da * da < 1e-10f;
		}

		public static bool operator != (Color x, Color y) { return !(x == y); }
		public override bool Equals (object o) { return o is Color c && this == c; }
		public override int GetHashCode () { return r.GetHashCode() ^ a.GetHashCode(); }
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color (Color32 c) {
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public struct Rect {
		public float x, y, width, height;
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Sin (float f) { return (float)Math.Sin(f); }
		public static float Cos (float f) { return (float)Math.Cos(f); }
		public static float Sqrt (float f) { return (float)Math.Sqrt(f); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Clamp01 (float f) { return f < 0f ? 0f : f > 1f ? 1f : f; }
		public static int RoundToInt (float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }

		public static float Repeat (float t, float length) {
			return t - (float)Math.Floor(t / length) * length;
		}

		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Clamp01(t);
		}

		/// <summary>Like Lerp, but takes the shorter way round 360 degrees.</summary>
		public static float LerpAngle (float a, float b, float t) {
			float delta = Repeat(b - a, 360f);
			if (delta > 180f) {
				delta -= 360f;
			}
			return a + delta * Clamp01(t);
		}

		public static float MoveTowards (float current, float target, float maxDelta) {
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}

	public static class Random {
		static System.Random generator = new System.Random();

		/// <summary>
		/// NextDouble never returns 1, so value and the float Range never reach their upper end
		/// here. The engine's Random.value includes 1.
		/// </summary>
		public static float value { get { return (float)generator.NextDouble(); } }

		public static float Range (float min, float max) {
			return min + (max - min) * value;
		}

		/// <summary>The upper bound is left out.</summary>
		public static int Range (int min, int max) {
			return max > min ? generator.Next(min, max) : min;
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}
}
