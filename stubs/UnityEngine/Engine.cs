// The stand-in's own driver (not a Unity API): scenes, resources, input, the frame loop. The host and tests use only this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
	public static class Engine
	{
		static readonly Dictionary<string, Action> s_SceneBuilders = new Dictionary<string, Action> ();
		static readonly List<string> s_SceneOrder = new List<string> ();
		static readonly Dictionary<string, Func<Object>> s_ResourceBuilders = new Dictionary<string, Func<Object>> ();
		static readonly Dictionary<string, Object> s_Resources = new Dictionary<string, Object> ();
		static readonly Dictionary<Type, Func<string, Object>> s_Placeholders = new Dictionary<Type, Func<string, Object>> ();
		internal static readonly List<SceneData> s_Scenes = new List<SceneData> ();
		internal static SceneData DontDestroyScene, ActiveScene;
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour> ();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine> ();
		static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>> ();
		static readonly List<AsyncOperation> s_Loads = new List<AsyncOperation> ();
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo> ();
		static int s_iDeferred;

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }
		/// <summary>Every Debug.Log line goes here (the host prints it).</summary>
		public static Action<string> Log = Console.WriteLine;
		/// <summary>The frame step in seconds.</summary>
		public const float FrameTime = 1f / 60f;

		static Engine () { Reset (); }

		/// <summary>Forgets every object, scene, registration, saved setting in memory, input and time.</summary>
		public static void Reset ()
		{
			if (DontDestroyScene != null)
				foreach (GameObject go in AllLiveObjects ())
				{
					go.m_bDestroyed = true;
					foreach (Component c in go.m_Components) c.m_bDestroyed = true;
				}
			s_Scenes.Clear ();
			s_Behaviours.Clear ();
			s_Coroutines.Clear ();
			s_Destroys.Clear ();
			s_Loads.Clear ();
			s_Resources.Clear ();
			s_SceneBuilders.Clear ();
			s_SceneOrder.Clear ();
			s_ResourceBuilders.Clear ();
			s_Placeholders.Clear ();
			DontDestroyScene = new SceneData ("DontDestroyOnLoad") { isLoaded = true };
			ActiveScene = new SceneData ("Untitled") { isLoaded = true };
			s_Scenes.Add (ActiveScene);
			Time.Reset ();
			Input.Reset ();
			PlayerPrefs.Reload ();
			QuitRequested = false;
			s_iDeferred = 0;
		}

		/// <summary>Registers a scene by name; its build index is the order of registration.</summary>
		public static void RegisterScene (string _name, Action _builder)
		{
			if (!s_SceneOrder.Contains (_name)) s_SceneOrder.Add (_name);
			s_SceneBuilders[_name] = _builder;
		}
		/// <summary>Registers what Resources.Load returns for a path; built once, then kept as an inactive template outside every scene.</summary>
		public static void RegisterResource (string _path, Func<Object> _builder) { s_ResourceBuilders[_path] = _builder; }
		/// <summary>Makes the blank placeholder Resources.Load returns for a type that has no registered resource.</summary>
		public static void RegisterPlaceholder (Type _type, Func<string, Object> _builder) { s_Placeholders[_type] = _builder; }

		/// <summary>Runs whole frames.</summary>
		public static void Step (int _frames = 1) { for (int i = 0; i < _frames && !QuitRequested; i++) Frame (); }
		/// <summary>Runs frames for that many seconds of unscaled time.</summary>
		public static void Run (float _seconds) { Step (Mathf.Max (1, Mathf.RoundToInt (_seconds / FrameTime))); }

		/// <summary>One finger (and the mouse) down, moved and up at screen pixels.</summary>
		public static void TouchDown (float _x, float _y) { Input.Queue (new Vector2 (_x, _y), true); }
		public static void TouchMove (float _x, float _y) { Input.Queue (new Vector2 (_x, _y), true); }
		public static void TouchUp () { Input.Queue (null, false); }
		/// <summary>A second finger: both fingers down around the first's position, moving apart (out) or together (in) by the amount in pixels.</summary>
		public static void Pinch (bool _out, float _amount) { Input.QueuePinch (_out, _amount); }
		public static void Key (KeyCode _key) { Input.QueueKey (_key); }

		// ---------- internal: objects ----------

		internal static IEnumerable<GameObject> AllLiveObjects ()
		{
			List<GameObject> list = new List<GameObject> ();
			foreach (SceneData s in s_Scenes.Concat (new[] { DontDestroyScene }).ToArray ())
				foreach (GameObject root in s.roots.ToArray ()) Collect (root.transform, list);
			return list;
		}
		static void Collect (Transform _t, List<GameObject> _list)
		{
			_list.Add (_t.gameObject);
			foreach (Transform c in _t.m_Children) Collect (c, _list);
		}

		/// <summary>The hidden runner a plug-in makes on first use: that component on an object kept across scenes, made again after it was destroyed.</summary>
		internal static T Runner<T> (ref T _inst, string _name) where T : Component
		{
			if (_inst == null)
			{
				GameObject go = new GameObject (_name);
				Object.DontDestroyOnLoad (go);
				_inst = go.AddComponent<T> ();
			}
			return _inst;
		}

		internal static Object Resource (string _path, Type _type)
		{
			Object o;
			if (!s_Resources.TryGetValue (_path, out o) || o == null)
			{
				Func<Object> builder;
				Func<string, Object> placeholder;
				if (s_ResourceBuilders.TryGetValue (_path, out builder))
				{
					s_iDeferred++;
					try { o = builder (); }
					finally { s_iDeferred--; }
					GameObject go = o as GameObject ?? (o as Component)?.gameObject;
					if (go != null) go.MoveToScene (null);
				}
				else if (s_Placeholders.TryGetValue (_type, out placeholder)) o = placeholder (_path);
				else return null;
				s_Resources[_path] = o;
			}
			if (_type.IsInstanceOfType (o)) return o;
			GameObject g = o as GameObject;
			return g != null && typeof (Component).IsAssignableFrom (_type) ? g.GetComponent (_type) : null;
		}

		/// <summary>Wakes, enables or disables what the hierarchy's state now asks for, in Unity's order.</summary>
		internal static void Refresh (GameObject _go)
		{
			if (s_iDeferred > 0 || _go.m_bDestroyed) return;
			bool bActive = _go.activeInHierarchy;
			foreach (Component c in _go.m_Components.ToArray ())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_bDestroyed) continue;
				if (bActive && !mb.m_bAwoken)
				{
					mb.m_bAwoken = true;
					s_Behaviours.Add (mb);
					Send (mb, "Awake");
				}
				if (bActive && mb.enabled && !mb.m_bOnEnabled && _go.activeInHierarchy)
				{
					mb.m_bOnEnabled = true;
					Send (mb, "OnEnable");
				}
				else if ((!bActive || !mb.enabled) && mb.m_bOnEnabled)
				{
					mb.m_bOnEnabled = false;
					if (!bActive) StopCoroutines (mb);
					Send (mb, "OnDisable");
				}
			}
			foreach (Transform child in _go.transform.m_Children.ToArray ()) Refresh (child.gameObject);
		}

		internal static void QueueDestroy (Object _obj, float _t) { s_Destroys.Add (new KeyValuePair<Object, float> (_obj, Time.time + _t)); }

		internal static void DestroyNow (Object _obj)
		{
			if (_obj.m_bDestroyed) return;
			GameObject go = _obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.m_Children.ToArray ()) DestroyNow (child.gameObject);
				foreach (Component c in go.m_Components.ToArray ()) if (!(c is Transform)) DestroyNow (c);
				go.m_bDestroyed = true;
				go.transform.m_bDestroyed = true;
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove (go.transform);
				else go.MoveToScene (null);
				return;
			}
			Component comp = _obj as Component;
			if (comp is Transform) { DestroyNow (comp.gameObject); return; }
			MonoBehaviour mb = comp as MonoBehaviour;
			if (mb != null)
			{
				StopCoroutines (mb);
				if (mb.m_bOnEnabled) { mb.m_bOnEnabled = false; Send (mb, "OnDisable"); }
				if (mb.m_bAwoken) Send (mb, "OnDestroy");
				s_Behaviours.Remove (mb);
			}
			_obj.m_bDestroyed = true;
			if (comp != null) comp.gameObject.m_Components.Remove (comp);
		}

		// ---------- internal: cloning ----------

		internal static Object Clone (Object _original, Transform _parent, bool _bPlace, Vector3 _pos, Quaternion _rot, bool _worldStays)
		{
			if (_original == null) throw new ArgumentException ("The Object you want to instantiate is null.");
			GameObject src = _original as GameObject ?? (_original as Component)?.gameObject;
			// An object that is neither a GameObject nor a component, such as a ScriptableObject,
			// gets a shallow MemberwiseClone here. Its arrays, lists and references stay shared
			// with the original and are not remapped. Unity's Instantiate copies the serialized
			// data instead.
			if (src == null) return (Object)_original.GetType ().GetMethod ("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (_original, null);
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy;
			s_iDeferred++;
			try
			{
				copy = CopyObject (src, null, map);
				foreach (KeyValuePair<Object, Object> pair in map.ToArray ())
					if (pair.Value is Component && !(pair.Value is Transform)) CopyFields (pair.Key, pair.Value, pair.Key.GetType (), map);
				copy.name = src.name + "(Clone)";
				copy.MoveToScene (ActiveScene);
				if (_parent != null) copy.transform.SetParent (_parent, _worldStays && !_bPlace ? true : false);
				if (_bPlace) { copy.transform.position = _pos; copy.transform.rotation = _rot; }
				else if (_parent != null && _worldStays) copy.transform.position = src.transform.position;
			}
			finally { s_iDeferred--; }
			if (s_iDeferred == 0) Refresh (copy);
			return _original is GameObject ? copy : map[_original];
		}

		static GameObject CopyObject (GameObject _src, Transform _parent, Dictionary<Object, Object> _map)
		{
			GameObject go = new GameObject (_src.name, (SceneData)null);
			go.tag = _src.tag;
			go.m_bActive = _src.m_bActive;
			if (_src.transform is RectTransform) go.AddComponent<RectTransform> ();
			Transform t = go.transform;
			t.m_LocalPosition = _src.transform.m_LocalPosition;
			t.m_LocalRotation = _src.transform.m_LocalRotation;
			t.m_LocalScale = _src.transform.m_LocalScale;
			if (_src.transform is RectTransform)
			{
				RectTransform a = (RectTransform)_src.transform, b = (RectTransform)t;
				b.pivot = a.pivot; b.sizeDelta = a.sizeDelta;
			}
			if (_parent != null) { t.m_Parent = _parent; _parent.m_Children.Add (t); }
			_map[_src] = go;
			_map[_src.transform] = t;
			foreach (Component c in _src.m_Components)
			{
				if (c is Transform || c.m_bDestroyed) continue;
				Component nc = (Component)Activator.CreateInstance (c.GetType (), true);
				nc.m_GameObject = go;
				if (c is Behaviour) ((Behaviour)nc).enabled = ((Behaviour)c).enabled;
				go.m_Components.Add (nc);
				_map[c] = nc;
			}
			foreach (Transform child in _src.transform.m_Children) CopyObject (child.gameObject, t, _map);
			return go;
		}

		// Copies what Unity would serialize: the game's public and [SerializeField] fields (every field of the engine's own
		// components but their fresh read-only tables), deep-copying arrays, lists and serializable classes, pointing references into the copy.
		static void CopyFields (object _from, object _to, Type _type, Dictionary<Object, Object> _map)
		{
			for (Type t = _type; t != null && t != typeof (MonoBehaviour) && t != typeof (Behaviour) && t != typeof (Component) && t != typeof (Object) && t != typeof (object); t = t.BaseType)
			{
				bool bEngine = t.Assembly == typeof (Engine).Assembly;
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined (typeof (NonSerializedAttribute), false) && !bEngine || f.IsInitOnly && bEngine) continue;
					if (!bEngine && !f.IsPublic && f.GetCustomAttribute<SerializeField> () == null) continue;
					// Every public or [SerializeField] field is copied whatever its type. Unity
					// copies only the types it serializes. Here a dictionary or other
					// non-serializable object stays shared with the original, and delegates are
					// rebound onto the copy. Unity's Instantiate leaves such fields as the new
					// component's field initializers set them.
					f.SetValue (_to, Remap (f.GetValue (_from), _map));
				}
			}
		}

		static object Remap (object _value, Dictionary<Object, Object> _map)
		{
			if (_value == null) return null;
			Object o = _value as Object;
			if (o != null) { Object mapped; return _map.TryGetValue (o, out mapped) ? mapped : o; }
			Delegate d = _value as Delegate;
			if (d != null)
			{
				Delegate result = null;
				foreach (Delegate one in d.GetInvocationList ())
				{
					Object target = one.Target as Object, mapped;
					result = Delegate.Combine (result, target != null && _map.TryGetValue (target, out mapped) ? Delegate.CreateDelegate (one.GetType (), mapped, one.Method) : one);
				}
				return result;
			}
			Type type = _value.GetType ();
			if (type.IsArray)
			{
				Array a = (Array)((Array)_value).Clone ();
				for (int i = 0; i < a.Length; i++) a.SetValue (Remap (a.GetValue (i), _map), i);
				return a;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition () == typeof (List<>))
			{
				IList list = (IList)Activator.CreateInstance (type);
				foreach (object e in (IList)_value) list.Add (Remap (e, _map));
				return list;
			}
			if (!type.IsPrimitive && !type.IsEnum && type != typeof (string) && type.Assembly != typeof (object).Assembly && type.IsDefined (typeof (SerializableAttribute), false))
			{
				object copy = type.IsValueType ? _value : Activator.CreateInstance (type, true);
				CopyFields (_value, copy, type, _map);
				return copy;
			}
			return _value;
		}

		// ---------- internal: messages and coroutines ----------

		static MethodInfo FindMethod (Type _type, string _name)
		{
			string key = _type.FullName + ":" + _name;
			MethodInfo m;
			if (!s_Methods.TryGetValue (key, out m))
			{
				for (Type t = _type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (x => x.Name == _name && x.GetParameters ().Length <= 1);
				s_Methods[key] = m;
			}
			return m;
		}

		internal static object Invoke (MonoBehaviour _mb, string _name, object _arg = null)
		{
			MethodInfo m = FindMethod (_mb.GetType (), _name);
			if (m == null) return null;
			try { return m.Invoke (_mb, m.GetParameters ().Length == 0 ? null : new[] { _arg }); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw (); return null; }
		}

		/// <summary>Sends a message by name, as Unity does; an enumerator it returns runs as a coroutine.</summary>
		internal static void Send (MonoBehaviour _mb, string _name, object _arg = null)
		{
			// Any message whose method returns an enumerator is started as a coroutine here,
			// Awake, OnEnable and Update included. Unity runs Start as a coroutine this way but
			// ignores an enumerator returned by Awake or Update.
			object r = Invoke (_mb, _name, _arg);
			if (r is IEnumerator) StartCoroutine (_mb, (IEnumerator)r);
		}

		internal static Coroutine StartCoroutine (MonoBehaviour _mb, IEnumerator _routine)
		{
			Coroutine co = new Coroutine { m_Owner = _mb, m_Routine = _routine };
			if (_routine == null) { co.m_bDone = true; return co; }
			s_Coroutines.Add (co);
			Advance (co);
			return co;
		}

		internal static void StopCoroutines (MonoBehaviour _mb)
		{
			foreach (Coroutine co in s_Coroutines.ToArray ())
				if (co.m_Owner == (object)_mb) { co.m_bDone = true; s_Coroutines.Remove (co); }
		}
		static void Advance (Coroutine _co)
		{
			bool bMore;
			try { bMore = _co.m_Routine.MoveNext (); }
			catch (Exception e) { Debug.LogException (e); bMore = false; }
			if (!bMore) { _co.m_bDone = true; s_Coroutines.Remove (_co); return; }
			object y = _co.m_Routine.Current;
			_co.m_iFrame = Time.frameCount;
			_co.m_Wait = y;
			if (y is WaitForSeconds) _co.m_fUntil = Time.time + ((WaitForSeconds)y).m_fSeconds;
			else if (y is WaitForSecondsRealtime) _co.m_fUntil = Time.unscaledTime + ((WaitForSecondsRealtime)y).m_fSeconds;
			else if (y is IEnumerator) _co.m_Wait = StartCoroutine (_co.m_Owner, (IEnumerator)y);
		}

		static bool Ready (Coroutine _co, string _phase)
		{
			object w = _co.m_Wait;
			if (w is WaitForEndOfFrame) return _phase == "end";
			if (w is WaitForFixedUpdate) return _phase == "fixed";
			if (_phase != "update") return false;
			if (w is WaitForSeconds) return Time.time >= _co.m_fUntil - 1e-5f;
			if (w is WaitForSecondsRealtime) return Time.unscaledTime >= _co.m_fUntil - 1e-5f;
			if (w is Coroutine) return ((Coroutine)w).m_bDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is CustomYieldInstruction) return !((CustomYieldInstruction)w).keepWaiting;
			return Time.frameCount > _co.m_iFrame;
		}

		static void RunCoroutines (string _phase)
		{
			foreach (Coroutine co in s_Coroutines.ToArray ())
			{
				if (co.m_bDone || co.m_Owner == null || !co.m_Owner.gameObject.activeInHierarchy) continue;
				if (Ready (co, _phase)) Advance (co);
			}
		}

		// ---------- the frame ----------

		static bool Live (MonoBehaviour _mb) { return !_mb.m_bDestroyed && _mb.enabled && _mb.gameObject.activeInHierarchy; }

		static void CallAll (string _message)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray ())
				if (Live (mb) && mb.m_bStarted) Send (mb, _message);
		}

		static void Frame ()
		{
			Time.BeginFrame ();
			Input.BeginFrame ();
			foreach (MonoBehaviour mb in s_Behaviours.ToArray ())
				if (Live (mb) && !mb.m_bStarted) { mb.m_bStarted = true; Send (mb, "Start"); }
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
			{
				Time.BeginFixed ();
				CallAll ("FixedUpdate");
				Physics2D.Simulate (Time.fixedDeltaTime);
				RunCoroutines ("fixed");
				Time.EndFixed ();
			}
			CallAll ("Update");
			RunCoroutines ("update");
			CallAll ("LateUpdate");
			RunCoroutines ("end");
			foreach (KeyValuePair<Object, float> d in s_Destroys.ToArray ())
				if (d.Value <= Time.time + 1e-5f) { s_Destroys.Remove (d); DestroyNow (d.Key); }
			foreach (AsyncOperation op in s_Loads.ToArray ())
				if (op.allowSceneActivation) { s_Loads.Remove (op); op.m_Finish (); }
		}

		// ---------- scenes ----------

		internal static string SceneName (int _index) { return _index >= 0 && _index < s_SceneOrder.Count ? s_SceneOrder[_index] : null; }

		internal static AsyncOperation QueueLoad (string _name, LoadSceneMode _mode)
		{
			if (_name == null || !s_SceneBuilders.ContainsKey (_name))
			{
				Debug.LogError ("Scene '" + _name + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			AsyncOperation op = new AsyncOperation { progress = 0.9f };
			op.m_Finish = () => { LoadNow (_name, _mode); op.isDone = true; op.progress = 1f; };
			s_Loads.Add (op);
			return op;
		}

		static void LoadNow (string _name, LoadSceneMode _mode)
		{
			if (_mode == LoadSceneMode.Single)
				foreach (SceneData s in s_Scenes.ToArray ()) Unload (s);
			SceneData scene = new SceneData (_name);
			s_Scenes.Add (scene);
			SceneData prev = ActiveScene;
			ActiveScene = scene;
			s_iDeferred++;
			try { s_SceneBuilders[_name] (); }
			finally { s_iDeferred--; }
			if (_mode == LoadSceneMode.Additive && prev.isLoaded) ActiveScene = prev;
			scene.isLoaded = true;
			foreach (GameObject root in scene.roots.ToArray ()) Refresh (root);
		}

		internal static void Unload (SceneData _scene)
		{
			foreach (GameObject root in _scene.roots.ToArray ()) DestroyNow (root);
			_scene.isLoaded = false;
			s_Scenes.Remove (_scene);
			if (ActiveScene == _scene) ActiveScene = s_Scenes.Count > 0 ? s_Scenes[0] : new SceneData ("Untitled") { isLoaded = true };
		}
	}
}

namespace UnityEngine
{
	internal class SceneData
	{
		public string name;
		public bool isLoaded;
		public readonly List<GameObject> roots = new List<GameObject> ();
		public SceneData (string _name) { name = _name; }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float m_fSeconds; public WaitForSeconds (float _seconds) { m_fSeconds = _seconds; } }
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		internal float m_fSeconds;
		public WaitForSecondsRealtime (float _time) { m_fSeconds = _time; }
		/// <summary>
		/// keepWaiting is always false in this stub. In Unity it stays true until the real-time
		/// seconds have passed. Ready tests for WaitForSecondsRealtime by type before
		/// CustomYieldInstruction, so a coroutine that yields one still waits. Code that reads
		/// keepWaiting, or steps MoveNext itself, sees it finish at once.
		/// </summary>
		public override bool keepWaiting { get { return false; } }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext () { return keepWaiting; }
		public void Reset () { }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal object m_Wait;
		internal float m_fUntil;
		internal int m_iFrame;
		internal bool m_bDone;
	}
	public class AsyncOperation : YieldInstruction
	{
		internal Action m_Finish;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}
}
