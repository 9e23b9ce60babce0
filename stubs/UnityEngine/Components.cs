// Stand-in for Unity's built-in components and assets: Camera, renderers, sprites and textures, audio, animation,
// particles. Nothing is drawn or heard: each keeps the state the game sets and reads, with plain time-based playback.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 _origin, Vector3 _direction) { origin = _origin; direction = _direction; }
	}

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;
		public float depth;
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.SolidColor;
		public int cullingMask = -1;
		public RenderTexture targetTexture;

		public static Camera main
		{
			get
			{
				foreach (Object o in FindObjectsOfType (typeof (Camera))) if (((Camera)o).CompareTag ("MainCamera")) return (Camera)o;
				return null;
			}
		}
		public float aspect { get { return (float)pixelWidth / pixelHeight; } }
		public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

		public Vector3 ScreenToWorldPoint (Vector3 _p)
		{
			Vector3 c = transform.position;
			return new Vector3 (c.x + (_p.x / pixelWidth - 0.5f) * 2 * orthographicSize * aspect, c.y + (_p.y / pixelHeight - 0.5f) * 2 * orthographicSize, c.z + _p.z);
		}
		public Vector3 WorldToScreenPoint (Vector3 _p)
		{
			Vector3 c = transform.position;
			return new Vector3 (((_p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * pixelWidth, ((_p.y - c.y) / (2 * orthographicSize) + 0.5f) * pixelHeight, _p.z - c.z);
		}
		public Vector3 ScreenToViewportPoint (Vector3 _p) { return new Vector3 (_p.x / pixelWidth, _p.y / pixelHeight, _p.z); }
		public Ray ScreenPointToRay (Vector3 _p) { return new Ray (ScreenToWorldPoint (new Vector3 (_p.x, _p.y, nearClipPlane)), transform.forward); }
		public void Render () { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material () { }
		public Material (Material _source) { color = _source.color; mainTexture = _source.mainTexture; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds (Vector3 _center, Vector3 _size) { center = _center; size = _size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		Material m_Material;
		public Material material { get { return m_Material ?? (m_Material = new Material ()); } set { m_Material = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public virtual Bounds bounds { get { return new Bounds (transform.position, transform.lossyScale); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
		public override Bounds bounds
		{
			get { Vector3 s = transform.lossyScale; Vector2 size = sprite != null ? sprite.bounds.size : Vector3.zero; return new Bounds (transform.position, new Vector3 (size.x * s.x, size.y * s.y, 0)); }
		}
	}
	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { public float time = 5; public void Clear () { } }
	public class LineRenderer : Renderer
	{
		public Vector3[] m_Points = new Vector3[0];
		public int positionCount { get { return m_Points.Length; } set { Array.Resize (ref m_Points, value); } }
		public void SetPosition (int _index, Vector3 _p) { m_Points[_index] = _p; }
	}

	public class Mesh : Object { }
	public class MeshFilter : Component { public Mesh mesh; }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public class Texture2D : Texture
	{
		public static Texture2D whiteTexture { get { return new Texture2D (4, 4); } }
		public Texture2D (int _width, int _height) { width = _width; height = _height; }
		public Texture2D (int _width, int _height, TextureFormat _format, bool _mipChain) : this (_width, _height) { }
		// Nothing is rendered here, so a read gives the blank pixels the texture already has.
		public void ReadPixels (Rect _source, int _x, int _y) { }
		public void ReadPixels (Rect _source, int _x, int _y, bool _recalculateMipMaps) { }
		public void Apply () { }
		public Color GetPixel (int _x, int _y) { return Color.clear; }
		public byte[] EncodeToPNG () { return BlankPng (width, height); }

		// a valid, fully transparent PNG of this size
		static byte[] BlankPng (int _w, int _h)
		{
			var raw = new System.IO.MemoryStream ();
			for (int y = 0; y < _h; y++) { raw.WriteByte (0); raw.Write (new byte[_w * 4], 0, _w * 4); }
			var z = new System.IO.MemoryStream ();
			using (var zs = new System.IO.Compression.ZLibStream (z, System.IO.Compression.CompressionLevel.Fastest, true)) raw.WriteTo (zs);
			var png = new System.IO.MemoryStream ();
			png.Write (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			Chunk (png, "IHDR", new byte[] { (byte)(_w >> 24), (byte)(_w >> 16), (byte)(_w >> 8), (byte)_w, (byte)(_h >> 24), (byte)(_h >> 16), (byte)(_h >> 8), (byte)_h, 8, 6, 0, 0, 0 });
			Chunk (png, "IDAT", z.ToArray ());
			Chunk (png, "IEND", new byte[0]);
			return png.ToArray ();
		}
		static void Chunk (System.IO.Stream _s, string _type, byte[] _data)
		{
			byte[] head = System.Text.Encoding.ASCII.GetBytes (_type);
			byte[] len = BitConverter.GetBytes (_data.Length); Array.Reverse (len);
			_s.Write (len, 0, 4); _s.Write (head, 0, 4); _s.Write (_data, 0, _data.Length);
			uint crc = 0xffffffff;
			foreach (byte[] part in new[] { head, _data })
				foreach (byte b in part) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xedb88320 & (uint)-(int)(crc & 1)); }
			byte[] c = BitConverter.GetBytes (~crc); Array.Reverse (c);
			_s.Write (c, 0, 4);
		}
	}
	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public RenderTexture (int _width, int _height, int _depth) { width = _width; height = _height; }
		public void Release () { }
	}
	public class WebCamTexture : Texture
	{
		// no device camera here: it never starts delivering frames
		public bool isPlaying { get; private set; }
		public WebCamTexture () { width = 16; height = 16; }
		public void Play () { isPlaying = true; Debug.Log ("WebCamTexture: no camera device"); }
		public void Stop () { isPlaying = false; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Bounds bounds { get { return new Bounds (Vector3.zero, new Vector3 (rect.width / 100f, rect.height / 100f, 0)); } }
		public static Sprite Create (Texture2D _texture, Rect _rect, Vector2 _pivot) { return new Sprite { texture = _texture, rect = _rect }; }
		public static Sprite Create (Texture2D _texture, Rect _rect, Vector2 _pivot, float _pixelsPerUnit) { return Create (_texture, _rect, _pivot); }
	}

	public class Font : Object { }
	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset (string _text) { text = _text; }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create (string _name, int _lengthSamples, int _channels, int _frequency, bool _stream)
		{
			return new AudioClip { name = _name, length = (float)_lengthSamples / _frequency };
		}
	}

	// Plays for the clip's length in real (unscaled) time.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute, playOnAwake = true;
		float m_fStart = -1;
		public bool isPlaying { get { return m_fStart >= 0 && clip != null && (loop || Time.unscaledTime - m_fStart < clip.length); } }
		public float time { get { return isPlaying ? Time.unscaledTime - m_fStart : 0; } set { m_fStart = Time.unscaledTime - value; } }
		public void Play () { m_fStart = Time.unscaledTime; }
		public void PlayOneShot (AudioClip _clip) { PlayOneShot (_clip, 1f); }
		public void PlayOneShot (AudioClip _clip, float _volume) { if (clip == null) clip = _clip; m_fStart = Time.unscaledTime; }
		public void Stop () { m_fStart = -1; }
		public void Pause () { m_fStart = -1; }
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		internal float m_fBase, m_fStart;
		internal bool m_bPlaying;
		public string name;
		public AnimationClip clip;
		public bool enabled;
		public float speed = 1f;
		public float length { get { return clip != null ? clip.length : 0; } }
		// advances with game time while enabled
		public float time
		{
			get { return enabled ? m_fBase + (Time.time - m_fStart) * speed : m_fBase; }
			set { m_fBase = value; m_fStart = Time.time; }
		}
	}

	// Plays named clips for their length; the state it records is what the game reads back.
	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState> ();

		public void AddClip (AnimationClip _clip, string _name) { m_States[_name] = new AnimationState { name = _name, clip = _clip }; }
		public AnimationState this[string _name]
		{
			get
			{
				AnimationState s;
				if (!m_States.TryGetValue (_name, out s) && clip != null && clip.name == _name) AddClip (clip, _name);
				return m_States.TryGetValue (_name, out s) ? s : null;
			}
		}
		public string playing { get; private set; }
		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in m_States.Values)
					if (s.m_bPlaying && s.enabled && (s.clip.wrapMode == WrapMode.Loop || s.time < s.length)) return true;
				return false;
			}
		}
		public bool Play () { return clip != null && Play (clip.name); }
		public bool Play (string _name)
		{
			AnimationState s = this[_name];
			if (s == null) return false;
			foreach (AnimationState o in m_States.Values) { o.m_bPlaying = false; o.enabled = false; }
			s.m_bPlaying = true;
			s.enabled = true;
			s.time = 0;
			playing = _name;
			return true;
		}
		public void CrossFade (string _name, float _fadeLength = 0.3f) { Play (_name); }
		public void Stop () { foreach (AnimationState o in m_States.Values) { o.m_bPlaying = false; o.enabled = false; } }
		public bool IsPlaying (string _name) { AnimationState s = this[_name]; return s != null && s.m_bPlaying && s.time < s.length; }
		public void Sample () { }
		public IEnumerator GetEnumerator () { return m_States.Values.GetEnumerator (); }
	}

	public struct AnimatorStateInfo
	{
		internal string m_Name;
		public float normalizedTime;
		public bool IsName (string _name) { return m_Name == _name; }
	}

	// Records the state it was told to play and the parameters it was given.
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public string currentState { get; private set; }
		float m_fStart;
		readonly Dictionary<string, object> m_Params = new Dictionary<string, object> ();
		public void Play (string _state, int _layer = -1, float _normalizedTime = 0f) { currentState = _state; m_fStart = Time.time; }
		public void SetTrigger (string _name) { m_Params[_name] = true; }
		public void ResetTrigger (string _name) { m_Params.Remove (_name); }
		public void SetBool (string _name, bool _value) { m_Params[_name] = _value; }
		public bool GetBool (string _name) { object v; return m_Params.TryGetValue (_name, out v) && (bool)v; }
		public void SetInteger (string _name, int _value) { m_Params[_name] = _value; }
		public void SetFloat (string _name, float _value) { m_Params[_name] = _value; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int _layer) { return new AnimatorStateInfo { m_Name = currentState, normalizedTime = Time.time - m_fStart }; }
	}

	public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

	public class ParticleSystemRenderer : Renderer { }

	// Keeps its duration and lifetime; it plays for the duration plus the lifetime.
	[RequireComponent (typeof (ParticleSystemRenderer))]
	public class ParticleSystem : Component
	{
		public struct MinMaxCurve
		{
			public float constant, constantMin, constantMax;
			public MinMaxCurve (float _constant) { constant = constantMin = constantMax = _constant; }
			public static implicit operator MinMaxCurve (float _constant) { return new MinMaxCurve (_constant); }
		}
		public struct EmissionModule
		{
			internal ParticleSystem m_System;
			public bool enabled { get { return m_System.m_bEmit; } set { m_System.m_bEmit = value; } }
			public MinMaxCurve rate { get { return m_System.m_Rate; } set { m_System.m_Rate = value; } }
			public MinMaxCurve rateOverTime { get { return m_System.m_Rate; } set { m_System.m_Rate = value; } }
		}
		public struct MainModule
		{
			internal ParticleSystem m_System;
			public float duration { get { return m_System.m_fDuration; } set { m_System.m_fDuration = value; } }
			public bool loop { get { return m_System.loop; } set { m_System.loop = value; } }
			public MinMaxCurve startLifetime { get { return m_System.startLifetime; } set { m_System.startLifetime = value.constant; } }
		}

		internal float m_fDuration = 1f;
		internal bool m_bEmit = true;
		internal MinMaxCurve m_Rate = 10f;
		float m_fStart = -1;
		public float startLifetime = 1f;
		public bool loop;
		public bool playOnAwake = true;

		public float duration { get { return m_fDuration; } }
		public EmissionModule emission { get { return new EmissionModule { m_System = this }; } }
		public MainModule main { get { return new MainModule { m_System = this }; } }
		public bool isPlaying { get { return m_fStart >= 0 && (loop || Time.time - m_fStart < m_fDuration + startLifetime); } }
		public bool isStopped { get { return !isPlaying; } }
		public void Play () { Play (true); }
		public void Play (bool _withChildren) { m_fStart = Time.time; }
		public void Stop () { m_fStart = -1; }
		public void Stop (bool _withChildren, ParticleSystemStopBehavior _behavior = ParticleSystemStopBehavior.StopEmitting) { m_fStart = -1; }
		public void Clear () { }
		public void Simulate (float _t) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal SceneData m_Data;
		internal Scene (SceneData _data) { m_Data = _data; }
		public string name { get { return m_Data != null ? m_Data.name : null; } }
		public int buildIndex { get { return m_Data != null ? m_Data.buildIndex : -1; } }
		public bool isLoaded { get { return m_Data != null && m_Data.isLoaded; } }
		public int handle { get { return m_Data != null ? m_Data.GetHashCode () : 0; } }
		public bool IsValid () { return m_Data != null; }
		public GameObject[] GetRootGameObjects () { return m_Data != null ? m_Data.roots.ToArray () : new GameObject[0]; }
		public static bool operator == (Scene _a, Scene _b) { return _a.m_Data == _b.m_Data; }
		public static bool operator != (Scene _a, Scene _b) { return _a.m_Data != _b.m_Data; }
		public override bool Equals (object _o) { return _o is Scene && this == (Scene)_o; }
		public override int GetHashCode () { return handle; }
	}

	public static class SceneManager
	{
		public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
		internal static void RaiseLoaded (Scene _scene, LoadSceneMode _mode) { if (sceneLoaded != null) sceneLoaded (_scene, _mode); }

		public static int sceneCount { get { return StandIn.Engine.s_Scenes.Count; } }
		public static int sceneCountInBuildSettings { get { int i = 0; while (StandIn.Engine.SceneName (i) != null) i++; return i; } }
		public static Scene GetActiveScene () { return new Scene (StandIn.Engine.ActiveScene); }
		public static Scene GetSceneAt (int _index) { return new Scene (StandIn.Engine.s_Scenes[_index]); }
		public static Scene GetSceneByName (string _name)
		{
			foreach (SceneData s in StandIn.Engine.s_Scenes) if (s.name == _name) return new Scene (s);
			return new Scene (null);
		}
		public static bool SetActiveScene (Scene _scene)
		{
			if (!_scene.isLoaded) return false;
			StandIn.Engine.ActiveScene = _scene.m_Data;
			return true;
		}
		public static void LoadScene (string _name, LoadSceneMode _mode = LoadSceneMode.Single) { StandIn.Engine.QueueLoad (_name, _mode); }
		public static void LoadScene (int _index, LoadSceneMode _mode = LoadSceneMode.Single) { LoadScene (StandIn.Engine.SceneName (_index), _mode); }
		public static AsyncOperation LoadSceneAsync (string _name, LoadSceneMode _mode = LoadSceneMode.Single) { return StandIn.Engine.QueueLoad (_name, _mode); }
		public static AsyncOperation LoadSceneAsync (int _index, LoadSceneMode _mode = LoadSceneMode.Single) { return LoadSceneAsync (StandIn.Engine.SceneName (_index), _mode); }
		public static AsyncOperation UnloadSceneAsync (Scene _scene)
		{
			if (_scene.IsValid ()) StandIn.Engine.Unload (_scene.m_Data);
			return new AsyncOperation { isDone = true, progress = 1f };
		}
		public static AsyncOperation UnloadSceneAsync (string _name) { return UnloadSceneAsync (GetSceneByName (_name)); }
		public static AsyncOperation UnloadSceneAsync (int _index) { return UnloadSceneAsync (GetSceneByName (StandIn.Engine.SceneName (_index))); }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 _arg0);
	public delegate void UnityAction<T0, T1> (T0 _arg0, T1 _arg1);

	[Serializable]
	public class UnityEventBase
	{
		internal List<Delegate> m_Listeners = new List<Delegate> ();
		public void RemoveAllListeners () { m_Listeners.Clear (); }
		protected void Call (params object[] _args) { foreach (Delegate d in m_Listeners.ToArray ()) d.DynamicInvoke (_args); }
	}
	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener (UnityAction _call) { m_Listeners.Add (_call); }
		public void RemoveListener (UnityAction _call) { m_Listeners.Remove (_call); }
		public void Invoke () { foreach (Delegate d in m_Listeners.ToArray ()) ((UnityAction)d) (); }
	}
	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener (UnityAction<T0> _call) { m_Listeners.Add (_call); }
		public void RemoveListener (UnityAction<T0> _call) { m_Listeners.Remove (_call); }
		public void Invoke (T0 _arg0) { foreach (Delegate d in m_Listeners.ToArray ()) ((UnityAction<T0>)d) (_arg0); }
	}
}
