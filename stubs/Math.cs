// Unity 的替身（UnityEngine 的数学类型）：只含 src/、example 和 tests 用到的成员，其余略去；旋转交给 System.Numerics
using System;
using Num = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Scale (Vector3 a, Vector3 b) => new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Cross (Vector3 a, Vector3 b) => From (Num.Vector3.Cross (a.N, b.N));
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
		}
		/// <summary>
		/// A zero vector normalizes to NaN components here, through System.Numerics; Unity instead
		/// returns Vector3.zero for any vector shorter than about 1e-5.
		/// </summary>
		public Vector3 normalized => From (Num.Vector3.Normalize (N));
		internal Num.Vector3 N => new Num.Vector3 (x, y, z);
		internal static Vector3 From (Num.Vector3 v) => new Vector3 (v.X, v.Y, v.Z);
		public override string ToString () => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		const float Rad = (float)Math.PI / 180;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);
		Num.Quaternion N => Num.Quaternion.Normalize (new Num.Quaternion (x, y, z, w));
		static Quaternion From (Num.Quaternion q) => new Quaternion (q.X, q.Y, q.Z, q.W);
		// 与 Unity 相同：先绕 z，再绕 x，最后绕 y
		public static Quaternion Euler (float x, float y, float z) => From (Num.Quaternion.CreateFromYawPitchRoll (y * Rad, x * Rad, z * Rad));
		public Vector3 eulerAngles {
			get {
				var q = N;
				float ex = (float)Math.Asin (Math.Clamp (2 * (q.W * q.X - q.Y * q.Z), -1, 1));
				float ey = (float)Math.Atan2 (2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
				float ez = (float)Math.Atan2 (2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
				return new Vector3 (Deg (ex), Deg (ey), Deg (ez));
			}
		}
		static float Deg (float r) => ((r / Rad) % 360 + 360) % 360;
		public static Quaternion Inverse (Quaternion q) => From (Num.Quaternion.Inverse (q.N));
		public static Quaternion LookRotation (Vector3 forward, Vector3 up)
		{
			Vector3 f = forward.normalized, r = Vector3.Cross (up, f);
			r = r.magnitude < 1e-6f ? new Vector3 (1, 0, 0) : r.normalized;
			Vector3 u = Vector3.Cross (f, r);
			return From (Num.Quaternion.CreateFromRotationMatrix (new Num.Matrix4x4 (r.x, r.y, r.z, 0, u.x, u.y, u.z, 0, f.x, f.y, f.z, 0, 0, 0, 0, 1)));
		}
		public static Quaternion operator * (Quaternion a, Quaternion b) => From (a.N * b.N);
		public static Vector3 operator * (Quaternion q, Vector3 v) => Vector3.From (Num.Vector3.Transform (v.N, q.N));
	}

	public static class Mathf
	{
		/// <summary>
		/// Math.Clamp throws ArgumentException when min is greater than max. Unity's Mathf.Clamp
		/// never throws, and in that case it returns min for values below min and max otherwise.
		/// </summary>
		public static float Clamp (float value, float min, float max) => Math.Clamp (value, min, max);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color (1, 0, 0);
		public static Color white => new Color (1, 1, 1);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Vector2 center => new Vector2 (x + width / 2, y + height / 2);
		public bool Contains (Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}
}
