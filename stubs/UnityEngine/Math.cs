// Stand-in for Unity's value types and math (UnityEngine.Vector2/3/4, Quaternion, Color, Rect, Mathf, Random).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float _x, float _y) { x = _x; y = _y; }
		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public static Vector2 one { get { return new Vector2 (1, 1); } }
		public static Vector2 up { get { return new Vector2 (0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }
		public float sqrMagnitude { get { return x * x + y * y; } }
		public static float Distance (Vector2 _a, Vector2 _b) { return (_a - _b).magnitude; }
		public static float Dot (Vector2 _a, Vector2 _b) { return _a.x * _b.x + _a.y * _b.y; }
		public static Vector2 operator + (Vector2 _a, Vector2 _b) { return new Vector2 (_a.x + _b.x, _a.y + _b.y); }
		public static Vector2 operator - (Vector2 _a, Vector2 _b) { return new Vector2 (_a.x - _b.x, _a.y - _b.y); }
		public static Vector2 operator - (Vector2 _a) { return new Vector2 (-_a.x, -_a.y); }
		public static Vector2 operator * (Vector2 _a, float _d) { return new Vector2 (_a.x * _d, _a.y * _d); }
		public static Vector2 operator / (Vector2 _a, float _d) { return new Vector2 (_a.x / _d, _a.y / _d); }
		public static bool operator == (Vector2 _a, Vector2 _b) { return (_a - _b).sqrMagnitude < 1e-10f; }
		public static bool operator != (Vector2 _a, Vector2 _b) { return !(_a == _b); }
		public static implicit operator Vector3 (Vector2 _v) { return new Vector3 (_v.x, _v.y, 0); }
		public static implicit operator Vector2 (Vector3 _v) { return new Vector2 (_v.x, _v.y); }
		public override bool Equals (object _o) { return _o is Vector2 && this == (Vector2)_o; }
		public override int GetHashCode () { return x.GetHashCode () ^ (y.GetHashCode () << 2); }
		public override string ToString () { return string.Format ("({0:F1}, {1:F1})", x, y); }
	}

	[Serializable]
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float _x, float _y, float _z) { x = _x; y = _y; z = _z; }
		public Vector3 (float _x, float _y) { x = _x; y = _y; z = 0; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector3 Scale (Vector3 _a, Vector3 _b) { return new Vector3 (_a.x * _b.x, _a.y * _b.y, _a.z * _b.z); }
		public static Vector3 Lerp (Vector3 _a, Vector3 _b, float _t) { _t = Mathf.Clamp01 (_t); return _a + (_b - _a) * _t; }
		public static Vector3 MoveTowards (Vector3 _cur, Vector3 _target, float _maxDelta)
		{
			Vector3 d = _target - _cur;
			float m = d.magnitude;
			return m <= _maxDelta || m == 0 ? _target : _cur + d / m * _maxDelta;
		}
		public static Vector3 operator + (Vector3 _a, Vector3 _b) { return new Vector3 (_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
		public static Vector3 operator - (Vector3 _a, Vector3 _b) { return new Vector3 (_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
		public static Vector3 operator * (Vector3 _a, float _d) { return new Vector3 (_a.x * _d, _a.y * _d, _a.z * _d); }
		public static Vector3 operator / (Vector3 _a, float _d) { return new Vector3 (_a.x / _d, _a.y / _d, _a.z / _d); }
		public static bool operator == (Vector3 _a, Vector3 _b) { return (_a - _b).sqrMagnitude < 1e-10f; }
		public static bool operator != (Vector3 _a, Vector3 _b) { return !(_a == _b); }
		public override bool Equals (object _o) { return _o is Vector3 && this == (Vector3)_o; }
		public override int GetHashCode () { return x.GetHashCode () ^ (y.GetHashCode () << 2) ^ (z.GetHashCode () >> 2); }
		public override string ToString () { return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	[Serializable]
	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float _x, float _y, float _z, float _w) { x = _x; y = _y; z = _z; w = _w; }
		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		// Unity's order: z, then x, then y.
		public static Quaternion Euler (float _x, float _y, float _z)
		{
			return AngleAxis (_y, Vector3.up) * AngleAxis (_x, Vector3.right) * AngleAxis (_z, Vector3.forward);
		}
		public static Quaternion Euler (Vector3 _e) { return Euler (_e.x, _e.y, _e.z); }
		public static Quaternion AngleAxis (float _angle, Vector3 _axis)
		{
			Vector3 n = _axis.normalized;
			float h = _angle * Mathf.Deg2Rad * 0.5f;
			float s = (float)Math.Sin (h);
			return new Quaternion (n.x * s, n.y * s, n.z * s, (float)Math.Cos (h));
		}
		public static Quaternion Inverse (Quaternion _q) { return new Quaternion (-_q.x, -_q.y, -_q.z, _q.w); }
		public static Quaternion operator * (Quaternion _a, Quaternion _b)
		{
			return new Quaternion (
				_a.w * _b.x + _a.x * _b.w + _a.y * _b.z - _a.z * _b.y,
				_a.w * _b.y + _a.y * _b.w + _a.z * _b.x - _a.x * _b.z,
				_a.w * _b.z + _a.z * _b.w + _a.x * _b.y - _a.y * _b.x,
				_a.w * _b.w - _a.x * _b.x - _a.y * _b.y - _a.z * _b.z);
		}
		public static Vector3 operator * (Quaternion _q, Vector3 _v)
		{
			Quaternion r = _q * new Quaternion (_v.x, _v.y, _v.z, 0) * Inverse (_q);
			return new Vector3 (r.x, r.y, r.z);
		}
		public static bool operator == (Quaternion _a, Quaternion _b) { return Math.Abs (_a.x * _b.x + _a.y * _b.y + _a.z * _b.z + _a.w * _b.w) > 0.999999f; }
		public static bool operator != (Quaternion _a, Quaternion _b) { return !(_a == _b); }
		public override bool Equals (object _o) { return _o is Quaternion && this == (Quaternion)_o; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () ^ z.GetHashCode () ^ w.GetHashCode (); }

		public Vector3 eulerAngles
		{
			get
			{
				// inverse of Euler above (y * x * z)
				float sx = 2 * (w * x - y * z);
				float ex = Math.Abs (sx) >= 1 ? Math.Sign (sx) * 90f : (float)Math.Asin (sx) * Mathf.Rad2Deg;
				float ey = (float)Math.Atan2 (2 * (w * y + x * z), 1 - 2 * (x * x + y * y)) * Mathf.Rad2Deg;
				float ez = (float)Math.Atan2 (2 * (w * z + x * y), 1 - 2 * (x * x + z * z)) * Mathf.Rad2Deg;
				return new Vector3 (Mathf.Repeat (ex, 360), Mathf.Repeat (ey, 360), Mathf.Repeat (ez, 360));
			}
			set { this = Euler (value); }
		}
	}

	[Serializable]
	public struct Color
	{
		public float r, g, b, a;
		public Color (float _r, float _g, float _b, float _a) { r = _r; g = _g; b = _b; a = _a; }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
		/// <summary>
		/// Colors compare exactly here, component by component. Unity's Color == counts colors
		/// whose components differ by a tiny amount as equal.
		/// </summary>
		public static bool operator == (Color _a, Color _b) { return _a.r == _b.r && _a.g == _b.g && _a.b == _b.b && _a.a == _b.a; }
		public static bool operator != (Color _a, Color _b) { return !(_a == _b); }
		public override bool Equals (object _o) { return _o is Color && this == (Color)_o; }
		public override int GetHashCode () { return r.GetHashCode () ^ g.GetHashCode () ^ b.GetHashCode () ^ a.GetHashCode (); }
	}

	[Serializable]
	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float _x, float _y, float _w, float _h) { x = _x; y = _y; width = _w; height = _h; }
		public override string ToString () { return string.Format ("(x:{0:F0}, y:{1:F0}, width:{2:F0}, height:{3:F0})", x, y, width, height); }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Abs (float _f) { return Math.Abs (_f); }
		public static float Min (float _a, float _b) { return _a < _b ? _a : _b; }
		public static int Min (int _a, int _b) { return _a < _b ? _a : _b; }
		public static float Max (float _a, float _b) { return _a > _b ? _a : _b; }
		public static int Max (int _a, int _b) { return _a > _b ? _a : _b; }
		public static float Sin (float _f) { return (float)Math.Sin (_f); }
		public static float Cos (float _f) { return (float)Math.Cos (_f); }
		public static float Atan2 (float _y, float _x) { return (float)Math.Atan2 (_y, _x); }
		public static float Sqrt (float _f) { return (float)Math.Sqrt (_f); }
		public static float Sign (float _f) { return _f >= 0 ? 1 : -1; }
		public static float Floor (float _f) { return (float)Math.Floor (_f); }
		public static int CeilToInt (float _f) { return (int)Math.Ceiling (_f); }
		public static int RoundToInt (float _f) { return (int)Math.Round (_f, MidpointRounding.ToEven); }
		public static float Clamp (float _v, float _min, float _max) { return _v < _min ? _min : (_v > _max ? _max : _v); }
		public static int Clamp (int _v, int _min, int _max) { return _v < _min ? _min : (_v > _max ? _max : _v); }
		public static float Clamp01 (float _v) { return Clamp (_v, 0, 1); }
		public static float Repeat (float _t, float _len) { return Clamp (_t - Floor (_t / _len) * _len, 0, _len); }
		public static float MoveTowards (float _cur, float _target, float _maxDelta)
		{
			return Abs (_target - _cur) <= _maxDelta ? _target : _cur + Sign (_target - _cur) * _maxDelta;
		}
	}

	public static class Random
	{
		/// <summary>
		/// System.Random drives every draw here. A given seed therefore yields a different sequence
		/// than the same seed does in Unity, and Unity's InitState method does not exist in this
		/// stub.
		/// </summary>
		static System.Random s_rand = new System.Random ();
		static int s_seed;

		public static int seed { get { return s_seed; } set { s_seed = value; s_rand = new System.Random (value); } }
		// min inclusive, max exclusive
		public static int Range (int _min, int _max) { return _max <= _min ? _min : s_rand.Next (_min, _max); }
		// min and max inclusive
		public static float Range (float _min, float _max) { return _min + (float)s_rand.NextDouble () * (_max - _min); }
		public static float value { get { return (float)s_rand.NextDouble (); } }
		public static Vector2 insideUnitCircle
		{
			get { float a = Range (0, 2 * Mathf.PI), r = Mathf.Sqrt (value); return new Vector2 (Mathf.Cos (a) * r, Mathf.Sin (a) * r); }
		}
	}
}
