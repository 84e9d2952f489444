// Stand-in for Unity's maths types (UnityEngine): Vector3, Quaternion, Color, Bounds and Random,
// with only the members the game's scripts and the host use.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }

		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public override string ToString() { return FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})"); }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			Vector3 a = axis.normalized * MathF.Sin(angle * MathF.PI / 360f);
			return new Quaternion(a.x, a.y, a.z, MathF.Cos(angle * MathF.PI / 360f));
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() { return FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})"); }
	}

	public struct Bounds {
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size) {
			this.center = center;
			this.size = size;
		}

		public Vector3 min { get { return center - size / 2f; } }
		public Vector3 max { get { return center + size / 2f; } }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		/// <summary>
		/// Range never returns max in this version, since NextDouble stays below 1, while Unity's
		/// float Range can return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}
}
