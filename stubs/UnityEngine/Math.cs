// Stand-in for Unity's math types (Vector2, Vector3, Quaternion, Matrix4x4, Rect, Color, Mathf, Random):
// only the members the game's scripts use, plus the rotation helpers the Transform stand-in needs.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static float Distance(Vector2 a, Vector2 b) { return (a - b).Length; }
		internal float Length { get { return (float)Math.Sqrt(x * x + y * y); } }
		public void Normalize() { float l = Length; if (l > 1e-5f) { x /= l; y /= l; } else { x = y = 0; } }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float f) { return new Vector2(a.x * f, a.y * f); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return string.Format("({0:0.0}, {1:0.0})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		internal static Vector3 right { get { return new Vector3(1, 0, 0); } }
		internal float Length { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		internal Vector3 Normalized { get { Vector3 v = this; v.Normalize(); return v; } }
		public void Normalize() { float l = Length; if (l > 1e-5f) { x /= l; y /= l; z /= l; } else { x = y = z = 0; } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).Length; }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		internal static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static float Angle(Vector3 from, Vector3 to)
		{
			float d = from.Length * to.Length;
			if (d < 1e-10f) return 0;
			return (float)(Math.Acos(Math.Clamp(Dot(from, to) / d, -1f, 1f)) * 180.0 / Math.PI);
		}
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator *(float f, Vector3 a) { return a * f; }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).Length < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && v == this; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}
		internal Quaternion Inverse { get { return new Quaternion(-x, -y, -z, w); } }
		internal static Quaternion AngleAxis(float degrees, Vector3 axis)
		{
			axis.Normalize();
			double h = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}
		// Unity's order: z, then x, then y.
		internal static Quaternion Euler(Vector3 e)
		{
			return AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, Vector3.right) * AngleAxis(e.z, Vector3.forward);
		}
		internal static Quaternion FromTo(Vector3 from, Vector3 to)
		{
			from.Normalize(); to.Normalize();
			float d = Vector3.Dot(from, to);
			if (d > 0.99999f) return identity;
			Vector3 axis = Vector3.Cross(from, to);
			if (axis.Length < 1e-5f) axis = Math.Abs(from.x) < 0.9f ? Vector3.Cross(from, Vector3.right) : Vector3.Cross(from, Vector3.up);
			return AngleAxis((float)(Math.Acos(Math.Clamp(d, -1f, 1f)) * 180.0 / Math.PI), axis);
		}
		internal static Quaternion LookRotation(Vector3 forward)
		{
			if (forward.Length < 1e-5f) return identity;
			Vector3 flat = new Vector3(forward.x, 0, forward.z);
			Quaternion yaw = flat.Length < 1e-5f ? identity : FromTo(Vector3.forward, flat);
			return FromTo(flat.Length < 1e-5f ? Vector3.forward : flat, forward) * yaw;
		}
	}

	public struct Matrix4x4
	{
		internal Vector3 t, s;
		internal Quaternion r;
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) { return new Matrix4x4 { t = pos, r = q, s = s }; }
		internal static Matrix4x4 identity { get { return TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1)); } }
		internal Vector3 MultiplyPoint(Vector3 p) { return r * Vector3.Scale(s, p) + t; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float yMin { get { return y; } }
		public float left { get { return x; } }
		internal bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public override string ToString() { return string.Format("{0:0},{1:0} {2:0}x{3:0}", x, y, width, height); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		internal static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Random
	{
		static System.Random s_Rand = new System.Random();
		public static int seed { set { s_Rand = new System.Random(value); } }
		/// <summary>
		/// This stub draws from NextDouble, so it never returns max; Unity's float Range can return
		/// max as well as min.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)s_Rand.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : s_Rand.Next(min, max); }
	}
}
