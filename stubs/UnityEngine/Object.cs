// Stand-in for Unity's object model: UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Engine = UnityEngine.StandIn.Engine;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver }

	public class Object
	{
		static int s_iNextId;
		internal bool m_bDestroyed;
		int m_iId = ++s_iNextId;
		string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value; } }
		public override string ToString () { return name + " (" + GetType ().Name + ")"; }
		public override bool Equals (object _o) { return ReferenceEquals (this, _o) || (_o == null && m_bDestroyed); }
		public override int GetHashCode () { return m_iId; }

		static bool IsNull (Object _o) { return ReferenceEquals (_o, null) || _o.m_bDestroyed; }
		public static bool operator == (Object _a, Object _b)
		{
			bool an = IsNull (_a), bn = IsNull (_b);
			if (an || bn) return an && bn;
			return ReferenceEquals (_a, _b);
		}
		public static bool operator != (Object _a, Object _b) { return !(_a == _b); }
		public static implicit operator bool (Object _o) { return !IsNull (_o); }

		public static void Destroy (Object _obj, float _t = 0f) { if (!IsNull (_obj)) Engine.QueueDestroy (_obj, _t); }
		public static void DestroyObject (Object _obj, float _t = 0f) { Destroy (_obj, _t); }
		/// <summary>
		/// A child object or one of its components moves its whole root here, unlike Unity, which
		/// acts only on root game objects and warns for any other.
		/// </summary>
		public static void DontDestroyOnLoad (Object _obj)
		{
			GameObject go = _obj as GameObject ?? (_obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.MoveToScene (Engine.DontDestroyScene);
		}

		public static T Instantiate<T> (T _original) where T : Object { return (T)Engine.Clone (_original, null, false, Vector3.zero, Quaternion.identity, true); }
		public static T Instantiate<T> (T _original, Transform _parent) where T : Object { return Instantiate (_original, _parent, false); }
		public static T Instantiate<T> (T _original, Transform _parent, bool _worldPositionStays) where T : Object
		{
			return (T)Engine.Clone (_original, _parent, false, Vector3.zero, Quaternion.identity, _worldPositionStays);
		}
		public static T Instantiate<T> (T _original, Vector3 _position, Quaternion _rotation) where T : Object
		{
			return (T)Engine.Clone (_original, null, true, _position, _rotation, true);
		}

		public static T FindObjectOfType<T> () where T : Object { T[] all = FindObjectsOfType<T> (); return all.Length > 0 ? all[0] : null; }
		public static T[] FindObjectsOfType<T> () where T : Object { return Array.ConvertAll (FindObjectsOfType (typeof (T)), o => (T)o); }
		public static Object[] FindObjectsOfType (Type _type)
		{
			List<Object> found = new List<Object> ();
			foreach (GameObject go in Engine.AllLiveObjects ())
			{
				if (!go.activeInHierarchy) continue;
				if (_type.IsInstanceOfType (go)) found.Add (go);
				foreach (Component c in go.m_Components)
					if (_type.IsInstanceOfType (c) && (!(c is Behaviour) || ((Behaviour)c).enabled)) found.Add (c);
			}
			return found.ToArray ();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component> ();
		internal bool m_bActive = true;
		internal SceneData m_Scene;		// roots only: the scene this object lies in (null: a template outside every scene)
		Transform m_Transform;

		public GameObject () : this ("New Game Object") { }
		public GameObject (string _name) : this (_name, Engine.ActiveScene) { }
		internal GameObject (string _name, SceneData _scene)
		{
			name = _name;
			m_Transform = new Transform ();
			m_Transform.m_GameObject = this;
			m_Components.Add (m_Transform);
			if (_scene != null) MoveToScene (_scene);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag in this stub, and lookups by an undefined tag just find
		/// nothing, unlike Unity, which throws for tags not defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return m_bActive; } }
		public bool active { get { return activeInHierarchy; } set { SetActive (value); } }
		public bool activeInHierarchy
		{
			get
			{
				if (!m_bActive || m_bDestroyed) return false;
				Transform p = m_Transform.parent;
				return p != null ? p.gameObject.activeInHierarchy : m_Scene != null && m_Scene.isLoaded;
			}
		}

		public void SetActive (bool _value)
		{
			if (m_bActive == _value) return;
			m_bActive = _value;
			Engine.Refresh (this);
		}

		internal void MoveToScene (SceneData _scene)
		{
			if (m_Scene != null) m_Scene.roots.Remove (this);
			m_Scene = _scene;
			if (_scene != null) _scene.roots.Add (this);
		}
		internal void ReplaceTransform (Transform _t)
		{
			m_Components[m_Components.IndexOf (m_Transform)] = _t;
			m_Transform = _t;
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (Type _type)
		{
			if (_type == typeof (RectTransform) && !(m_Transform is RectTransform))
			{
				RectTransform rt = new RectTransform ();
				rt.TakeOver (m_Transform);
				return rt;
			}
			Component c = (Component)Activator.CreateInstance (_type, true);
			c.m_GameObject = this;
			m_Components.Add (c);
			foreach (RequireComponent req in _type.GetCustomAttributes (typeof (RequireComponent), true))
				if (GetComponent (req.m_Type) == null) AddComponent (req.m_Type);
			Engine.Refresh (this);
			return c;
		}

		public T GetComponent<T> () { return (T)(object)GetComponent (typeof (T)); }
		public Component GetComponent (Type _type)
		{
			foreach (Component c in m_Components) if (_type.IsInstanceOfType (c) && !c.m_bDestroyed) return c;
			return null;
		}
		public T[] GetComponents<T> ()
		{
			List<T> list = new List<T> ();
			foreach (Component c in m_Components) if (c is T && !c.m_bDestroyed) list.Add ((T)(object)c);
			return list.ToArray ();
		}
		public T GetComponentInChildren<T> (bool _includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T> (_includeInactive);
			return all.Length > 0 ? all[0] : default (T);
		}
		public T[] GetComponentsInChildren<T> (bool _includeInactive = false)
		{
			List<T> list = new List<T> ();
			for (Transform t = m_Transform; t != null && !_includeInactive; t = t.parent)
				if (!t.gameObject.m_bActive) return list.ToArray ();
			CollectInChildren (list, _includeInactive);
			return list.ToArray ();
		}
		void CollectInChildren<T> (List<T> _list, bool _includeInactive)
		{
			_list.AddRange (GetComponents<T> ());
			foreach (Transform child in m_Transform.m_Children.ToArray ())
				if (_includeInactive || child.gameObject.m_bActive) child.gameObject.CollectInChildren (_list, _includeInactive);
		}
		public T GetComponentInParent<T> ()
		{
			for (Transform t = m_Transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T> ();
				if (c != null && !c.Equals (null)) return c;
			}
			return default (T);
		}

		/// <summary>
		/// The options argument is ignored in this stub, so a message nobody handles passes
		/// silently, unlike Unity, where RequireReceiver logs an error when no method receives it.
		/// </summary>
		public void SendMessage (string _method, object _value = null, SendMessageOptions _options = SendMessageOptions.RequireReceiver)
		{
			foreach (Component c in m_Components.ToArray ())
				if (c is MonoBehaviour && !c.m_bDestroyed) Engine.Send ((MonoBehaviour)c, _method, _value);
		}

		public static GameObject Find (string _name)
		{
			string[] path = _name.Trim ('/').Split ('/');
			foreach (GameObject go in Engine.AllLiveObjects ())
			{
				if (!go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
				Transform t = go.transform;
				int i = path.Length - 1;
				while (i > 0 && t.parent != null && t.parent.name == path[i - 1]) { t = t.parent; i--; }
				if (i == 0 && (!_name.StartsWith ("/") || t.parent == null)) return go;
			}
			return null;
		}
		public static GameObject FindWithTag (string _tag) { GameObject[] all = FindGameObjectsWithTag (_tag); return all.Length > 0 ? all[0] : null; }
		public static GameObject[] FindGameObjectsWithTag (string _tag)
		{
			List<GameObject> list = new List<GameObject> ();
			foreach (GameObject go in Engine.AllLiveObjects ()) if (go.activeInHierarchy && go.tag == _tag) list.Add (go);
			return list.ToArray ();
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public bool CompareTag (string _tag) { return m_GameObject.tag == _tag; }
		public T GetComponent<T> () { return m_GameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> (bool _includeInactive = false) { return m_GameObject.GetComponentInChildren<T> (_includeInactive); }
		public T[] GetComponentsInChildren<T> (bool _includeInactive = false) { return m_GameObject.GetComponentsInChildren<T> (_includeInactive); }
		public T GetComponentInParent<T> () { return m_GameObject.GetComponentInParent<T> (); }
		public void SendMessage (string _method, object _value = null, SendMessageOptions _options = SendMessageOptions.RequireReceiver) { m_GameObject.SendMessage (_method, _value, _options); }
	}

	public class Behaviour : Component
	{
		bool m_bEnabled = true;
		public bool enabled
		{
			get { return m_bEnabled; }
			set { if (m_bEnabled == value) return; m_bEnabled = value; if (m_GameObject != null) Engine.Refresh (m_GameObject); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// life-cycle state kept by the engine
		internal bool m_bAwoken, m_bOnEnabled, m_bStarted;

		public Coroutine StartCoroutine (IEnumerator _routine) { return Engine.StartCoroutine (this, _routine); }
		public Coroutine StartCoroutine (string _method, object _value = null)
		{
			return Engine.StartCoroutine (this, (IEnumerator)Engine.Invoke (this, _method, _value));
		}

		public static void print (object _message) { Debug.Log (_message); }
	}
}
