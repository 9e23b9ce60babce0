// Stand-in for Unity's UnityEngine.Transform and RectTransform: the object hierarchy with local and world TRS.
using System.Collections;
using System.Collections.Generic;
using Engine = UnityEngine.StandIn.Engine;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's Transform hierarchy, composing local position, rotation and scale
	/// recursively through the parent chain.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Vector3 m_LocalPosition;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform> ();

		internal void TakeOver (Transform _old)
		{
			m_GameObject = _old.m_GameObject;
			m_LocalPosition = _old.m_LocalPosition;
			m_LocalRotation = _old.m_LocalRotation;
			m_LocalScale = _old.m_LocalScale;
			m_Parent = _old.m_Parent;
			m_Children = _old.m_Children;
			if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf (_old)] = this;
			foreach (Transform c in m_Children) c.m_Parent = this;
			m_GameObject.ReplaceTransform (this);
		}

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint (m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint (value); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse (m_Parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		/// <summary>
		/// Scales multiply per axis here, so a rotated parent with uneven scale gives no skew,
		/// unlike Unity's lossyScale.
		/// </summary>
		public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale (m_Parent.lossyScale, m_LocalScale); } }

		public Vector3 TransformPoint (Vector3 _p)
		{
			Vector3 p = m_LocalPosition + m_LocalRotation * Vector3.Scale (m_LocalScale, _p);
			return m_Parent == null ? p : m_Parent.TransformPoint (p);
		}
		public Vector3 InverseTransformPoint (Vector3 _p)
		{
			if (m_Parent != null) _p = m_Parent.InverseTransformPoint (_p);
			Vector3 p = Quaternion.Inverse (m_LocalRotation) * (_p - m_LocalPosition);
			return new Vector3 (Div (p.x, m_LocalScale.x), Div (p.y, m_LocalScale.y), Div (p.z, m_LocalScale.z));
		}
		static float Div (float _a, float _b) { return _b == 0 ? 0 : _a / _b; }

		public void Rotate (Vector3 _euler) { m_LocalRotation = m_LocalRotation * Quaternion.Euler (_euler); }

		public Transform parent { get { return m_Parent; } set { SetParent (value, true); } }
		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
		public int childCount { get { return m_Children.Count; } }
		public IEnumerator GetEnumerator () { return m_Children.ToArray ().GetEnumerator (); }

		public void SetParent (Transform _parent) { SetParent (_parent, true); }
		public void SetParent (Transform _parent, bool _worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			SceneData scene = root.gameObject.m_Scene;
			if (m_Parent != null) m_Parent.m_Children.Remove (this);
			else gameObject.MoveToScene (null);
			m_Parent = _parent;
			if (_parent != null) _parent.m_Children.Add (this);
			else gameObject.MoveToScene (scene ?? Engine.ActiveScene);
			if (_worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = _parent == null ? Vector3.one : _parent.lossyScale;
				m_LocalScale = new Vector3 (Div (scale.x, ps.x), Div (scale.y, ps.y), Div (scale.z, ps.z));
			}
			Engine.Refresh (gameObject);
		}

		/// <summary>
		/// A root always reports index 0 and ignores SetSiblingIndex in this stub, unlike Unity,
		/// which orders roots within their scene.
		/// </summary>
		public int GetSiblingIndex () { return m_Parent == null ? 0 : m_Parent.m_Children.IndexOf (this); }
		public void SetSiblingIndex (int _index)
		{
			if (m_Parent == null) return;
			m_Parent.m_Children.Remove (this);
			m_Parent.m_Children.Insert (Mathf.Clamp (_index, 0, m_Parent.m_Children.Count), this);
		}
		public void SetAsFirstSibling () { SetSiblingIndex (0); }

		// a name or a path of names below this transform, inactive children included
		public Transform Find (string _path)
		{
			Transform t = this;
			foreach (string part in _path.Split ('/'))
			{
				Transform next = null;
				foreach (Transform c in t.m_Children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
	}

	/// <summary>
	/// No anchors exist in this stub, so rect always has sizeDelta's size, which in Unity holds
	/// only when the anchors coincide.
	/// </summary>
	public class RectTransform : Transform
	{
		public Vector2 pivot = new Vector2 (0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2 (100, 100);
		public Vector2 anchoredPosition
		{
			get { return new Vector2 (m_LocalPosition.x, m_LocalPosition.y); }
			set { m_LocalPosition = new Vector3 (value.x, value.y, m_LocalPosition.z); }
		}
		public Rect rect { get { return new Rect (-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
	}
}
