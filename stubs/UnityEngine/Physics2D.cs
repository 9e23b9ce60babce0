// Stand-in for Unity's 2D physics: bodies fall under gravity and move by velocity, circle and box colliders, trigger and
// collision messages, a bounce off solid contacts, and point raycasts. Plain and approximate, enough for the game's rules.
using System;
using System.Collections.Generic;
using Engine = UnityEngine.StandIn.Engine;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's 2D physics step by step: bodies integrate gravity and velocity, and each
	/// pair of colliders on different bodies is tested for overlap. The pairs remembered from the
	/// previous step decide which enter and exit messages are sent.
	/// </summary>
	public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

	public class Rigidbody2D : Component
	{
		public RigidbodyType2D bodyType;
		public Vector2 velocity;
		public bool simulated = true;

		public Vector2 position { get { return transform.position; } set { transform.position = new Vector3 (value.x, value.y, transform.position.z); } }
	}

	public class PhysicsMaterial2D : Object { public float bounciness; }

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public PhysicsMaterial2D sharedMaterial;
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D> (); } }
		internal Vector2 Center { get { return transform.TransformPoint (offset); } }
		internal virtual Vector2 Extents { get { return Vector2.zero; } }
		internal virtual bool Contains (Vector2 _p) { return false; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		/// <summary>
		/// These extents are the half-size of the axis-aligned box around the rotated box, so a
		/// turned box collides and contains points by that larger box, unlike Unity, which uses the
		/// exact rotated shape.
		/// </summary>
		internal override Vector2 Extents
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float a = transform.eulerAngles.z * Mathf.Deg2Rad, c = Mathf.Abs (Mathf.Cos (a)), n = Mathf.Abs (Mathf.Sin (a));
				float w = Mathf.Abs (size.x * s.x) / 2, h = Mathf.Abs (size.y * s.y) / 2;
				return new Vector2 (w * c + h * n, w * n + h * c);
			}
		}
		internal override bool Contains (Vector2 _p)
		{
			Vector2 e = Extents, d = _p - Center;
			return Mathf.Abs (d.x) <= e.x && Mathf.Abs (d.y) <= e.y;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal float Radius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max (Mathf.Abs (s.x), Mathf.Abs (s.y)); } }
		internal override Vector2 Extents { get { return new Vector2 (Radius, Radius); } }
		internal override bool Contains (Vector2 _p) { return (_p - Center).magnitude <= Radius; }
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2 (0, -9.81f);
		static readonly HashSet<(Collider2D, Collider2D)> s_Touching = new HashSet<(Collider2D, Collider2D)> ();

		static List<Collider2D> LiveColliders ()
		{
			List<Collider2D> list = new List<Collider2D> ();
			foreach (Object o in Object.FindObjectsOfType (typeof (Collider2D)))
			{
				Rigidbody2D rb = ((Collider2D)o).attachedRigidbody;
				if (rb == null || rb.simulated) list.Add ((Collider2D)o);
			}
			return list;
		}

		/// <summary>The colliders under a point (a zero direction), nearest the camera first.</summary>
		public static RaycastHit2D Raycast (Vector2 _origin, Vector2 _direction)
		{
			// The direction is ignored in this stub: only colliders holding the origin are hit,
			// unlike Unity, which casts along the direction and returns the first hit on the ray.
			Collider2D best = null;
			foreach (Collider2D c in LiveColliders ())
				if (c.Contains (_origin) && (best == null || c.transform.position.z < best.transform.position.z)) best = c;
			return new RaycastHit2D { collider = best };
		}

		internal static void Simulate (float _dt)
		{
			foreach (Object o in Object.FindObjectsOfType (typeof (Rigidbody2D)))
			{
				Rigidbody2D rb = (Rigidbody2D)o;
				if (!rb.simulated || rb.bodyType == RigidbodyType2D.Static) continue;
				if (rb.bodyType == RigidbodyType2D.Dynamic) rb.velocity += gravity * _dt;
				rb.position += rb.velocity * _dt;
			}
			List<Collider2D> all = LiveColliders ();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb) continue;
					Vector2 normal;		// from a to b
					float depth;
					if (!Overlap (a, b, out normal, out depth)) continue;
					now.Add ((a, b));
					bool bNew = !s_Touching.Contains ((a, b));
					if (a.isTrigger || b.isTrigger)
					{
						if (bNew) { Message (a, "OnTriggerEnter2D", b); Message (b, "OnTriggerEnter2D", a); }
						continue;
					}
					bool da = ra != null && ra.bodyType == RigidbodyType2D.Dynamic, db = rb != null && rb.bodyType == RigidbodyType2D.Dynamic;
					if (da || db) Separate (da ? ra : null, db ? rb : null, a, b, normal, depth, rb != null ? rb.velocity : Vector2.zero, ra != null ? ra.velocity : Vector2.zero);
					// Solid contacts get only enter messages here, with no OnCollisionStay2D or
					// OnCollisionExit2D, and triggers get no stay message, unlike Unity, which
					// sends all three kinds.
					if (bNew)
					{
						Message (a, "OnCollisionEnter2D", new Collision2D { collider = b });
						Message (b, "OnCollisionEnter2D", new Collision2D { collider = a });
					}
				}
			foreach (var pair in s_Touching)
				if (!now.Contains (pair) && pair.Item1 && pair.Item2 && (pair.Item1.isTrigger || pair.Item2.isTrigger))
				{
					Message (pair.Item1, "OnTriggerExit2D", pair.Item2);
					Message (pair.Item2, "OnTriggerExit2D", pair.Item1);
				}
			s_Touching.Clear ();
			s_Touching.UnionWith (now);
		}

		static void Message (Collider2D _target, string _name, object _arg)
		{
			if (!_target) return;
			// Disabled behaviours are skipped here, unlike Unity, which also sends collision and
			// trigger messages to disabled MonoBehaviours.
			foreach (MonoBehaviour mb in _target.gameObject.GetComponents<MonoBehaviour> ())
				if (mb.enabled && !mb.m_bDestroyed) Engine.Send (mb, _name, _arg);
			Rigidbody2D rb = _target.attachedRigidbody;
			if (rb != null && rb.gameObject != _target.gameObject)
				foreach (MonoBehaviour mb in rb.gameObject.GetComponents<MonoBehaviour> ())
					if (mb.enabled && !mb.m_bDestroyed) Engine.Send (mb, _name, _arg);
		}

		// pushes the dynamic body (or both) out along the normal and bounces its velocity off the other's
		static void Separate (Rigidbody2D _da, Rigidbody2D _db, Collider2D _a, Collider2D _b, Vector2 _normal, float _depth, Vector2 _vb, Vector2 _va)
		{
			float share = _da != null && _db != null ? 0.5f : 1f;
			float bounce = Mathf.Max (_a.sharedMaterial != null ? _a.sharedMaterial.bounciness : 0, _b.sharedMaterial != null ? _b.sharedMaterial.bounciness : 0);
			if (_da != null)
			{
				_da.position -= _normal * _depth * share;
				float vn = Vector2.Dot (_da.velocity - _vb, _normal);
				if (vn > 0) _da.velocity -= _normal * vn * (1 + bounce);
			}
			if (_db != null)
			{
				_db.position += _normal * _depth * share;
				float vn = Vector2.Dot (_db.velocity - _va, -_normal);
				if (vn > 0) _db.velocity += _normal * vn * (1 + bounce);
			}
		}

		static bool Overlap (Collider2D _a, Collider2D _b, out Vector2 _normal, out float _depth)
		{
			_normal = Vector2.up; _depth = 0;
			Vector2 d = _b.Center - _a.Center;
			if (_a is CircleCollider2D && _b is CircleCollider2D)
			{
				float r = ((CircleCollider2D)_a).Radius + ((CircleCollider2D)_b).Radius, m = d.magnitude;
				if (m >= r) return false;
				_normal = m > 1e-5f ? d / m : Vector2.up;
				_depth = r - m;
				return true;
			}
			if (_a is CircleCollider2D || _b is CircleCollider2D)
			{
				bool bFlip = _a is CircleCollider2D;
				CircleCollider2D c = (CircleCollider2D)(bFlip ? _a : _b);
				Collider2D box = bFlip ? _b : _a;
				Vector2 e = box.Extents, bc = box.Center, cc = c.Center, rel = cc - bc;
				Vector2 near = new Vector2 (Mathf.Clamp (rel.x, -e.x, e.x), Mathf.Clamp (rel.y, -e.y, e.y));
				Vector2 out_ = rel - near;
				float m = out_.magnitude, r = c.Radius;
				if (m >= r) return false;
				if (m > 1e-5f) { _normal = out_ / m; _depth = r - m; }
				else
				{
					float px = e.x - Mathf.Abs (rel.x), py = e.y - Mathf.Abs (rel.y);
					if (px < py) { _normal = new Vector2 (Mathf.Sign (rel.x), 0); _depth = px + r; }
					else { _normal = new Vector2 (0, Mathf.Sign (rel.y)); _depth = py + r; }
				}
				if (bFlip) _normal = -_normal;		// the normal points from a to b
				return true;
			}
			Vector2 ea = _a.Extents, eb = _b.Extents;
			float ox = ea.x + eb.x - Mathf.Abs (d.x), oy = ea.y + eb.y - Mathf.Abs (d.y);
			if (ox <= 0 || oy <= 0) return false;
			if (ox < oy) { _normal = new Vector2 (Mathf.Sign (d.x), 0); _depth = ox; }
			else { _normal = new Vector2 (0, Mathf.Sign (d.y)); _depth = oy; }
			return true;
		}
	}
}
