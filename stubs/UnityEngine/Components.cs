// Stand-in for Unity's built-in components and assets: Camera, renderers, sprites and textures, audio, animation,
// particles. Nothing is drawn or heard: each keeps the state the game sets and reads, with plain time-based playback.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin;
		public Ray (Vector3 _origin) { origin = _origin; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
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

		/// <summary>
		/// This assumes an unrotated orthographic camera: the point is scaled by orthographicSize
		/// and aspect around the camera position. Unity also handles rotation and perspective
		/// projection.
		/// </summary>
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
		/// <summary>
		/// The ray keeps only an origin at the near plane and has no direction, unlike Unity's Ray.
		/// </summary>
		public Ray ScreenPointToRay (Vector3 _p) { return new Ray (ScreenToWorldPoint (new Vector3 (_p.x, _p.y, nearClipPlane))); }
		public void Render () { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		Material m_Material;
		public Material material { get { return m_Material ?? (m_Material = new Material ()); } set { m_Material = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class TrailRenderer : Renderer { }
	public class LineRenderer : Renderer
	{
		public Vector3[] m_Points = new Vector3[0];
		public int positionCount { get { return m_Points.Length; } set { Array.Resize (ref m_Points, value); } }
		public void SetPosition (int _index, Vector3 _p) { m_Points[_index] = _p; }
	}


	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
	public class Texture2D : Texture
	{
		public Texture2D (int _width, int _height) { width = _width; height = _height; }
		// Nothing is rendered here, so a read gives the blank pixels the texture already has.
		public void ReadPixels (Rect _source, int _x, int _y) { }
		public void Apply () { }
	}
	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public RenderTexture (int _width, int _height, int _depth) { width = _width; height = _height; }
	}
	public class WebCamTexture : Texture
	{
		// no device camera here: it never starts delivering frames
		public WebCamTexture () { width = 16; height = 16; }
		public void Play () { Debug.Log ("WebCamTexture: no camera device"); }
		public void Stop () { }
	}

	public class Sprite : Object
	{
		/// <summary>
		/// The texture, rect and pivot are ignored; the sprite carries none of them.
		/// </summary>
		public static Sprite Create (Texture2D _texture, Rect _rect, Vector2 _pivot) { return new Sprite (); }
	}

	public class Font : Object { }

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
		public float volume = 1f;
		public bool loop;

		float m_fStart = -1;
		public bool isPlaying { get { return m_fStart >= 0 && clip != null && (loop || Time.unscaledTime - m_fStart < clip.length); } }
		public void Play () { m_fStart = Time.unscaledTime; }
		/// <summary>
		/// The clip is taken as the source's own clip only when none is set. Unity's PlayOneShot
		/// leaves clip unchanged.
		/// </summary>
		public void PlayOneShot (AudioClip _clip) { if (clip == null) clip = _clip; m_fStart = Time.unscaledTime; }
		public void Stop () { m_fStart = -1; }
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		internal float m_fBase, m_fStart;
		internal bool m_bPlaying;
		public AnimationClip clip;
		public bool enabled;
		public float length { get { return clip != null ? clip.length : 0; } }
		// advances with game time while enabled
		public float time
		{
			get { return enabled ? m_fBase + (Time.time - m_fStart) : m_fBase; }
			set { m_fBase = value; m_fStart = Time.time; }
		}
	}

	// Plays named clips for their length; the state it records is what the game reads back.
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState> ();

		public void AddClip (AnimationClip _clip, string _name) { m_States[_name] = new AnimationState { clip = _clip }; }
		public AnimationState this[string _name]
		{
			get
			{
				AnimationState s;
				if (!m_States.TryGetValue (_name, out s) && clip != null && clip.name == _name) AddClip (clip, _name);
				return m_States.TryGetValue (_name, out s) ? s : null;
			}
		}
		public bool isPlaying
		{
			get
			{
				// A state counts as playing only until its time reaches the clip length, so a
				// looping clip stops counting after one pass, unlike Unity's wrap modes.
				foreach (AnimationState s in m_States.Values)
					if (s.m_bPlaying && s.enabled && s.time < s.length) return true;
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
			return true;
		}
		/// <summary>
		/// This switches to the named clip at once; the fade length is ignored and nothing is
		/// blended.
		/// </summary>
		public void CrossFade (string _name, float _fadeLength = 0.3f) { Play (_name); }
		public void Sample () { }
	}

	// No state machine runs here: playing a state does nothing.
	public class Animator : Behaviour
	{
		public void Play (string _state, int _layer = -1, float _normalizedTime = 0f) { }
	}

	public class ParticleSystemRenderer : Renderer { }

	// Keeps its duration, particle lifetime and emission rate.
	[RequireComponent (typeof (ParticleSystemRenderer))]
	public class ParticleSystem : Component
	{
		public struct MinMaxCurve
		{
			public float constantMin, constantMax;
		}
		public struct EmissionModule
		{
			internal ParticleSystem m_System;
			public MinMaxCurve rate { get { return m_System.m_Rate; } set { m_System.m_Rate = value; } }
		}

		internal MinMaxCurve m_Rate = new MinMaxCurve { constantMin = 10, constantMax = 10 };
		public float duration = 1f;
		public float startLifetime = 1f;
		public EmissionModule emission { get { return new EmissionModule { m_System = this }; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal SceneData m_Data;
		internal Scene (SceneData _data) { m_Data = _data; }
		public bool isLoaded { get { return m_Data != null && m_Data.isLoaded; } }
		public bool IsValid () { return m_Data != null; }
		public static bool operator == (Scene _a, Scene _b) { return _a.m_Data == _b.m_Data; }
		public static bool operator != (Scene _a, Scene _b) { return _a.m_Data != _b.m_Data; }
		public override bool Equals (object _o) { return _o is Scene && this == (Scene)_o; }
		public override int GetHashCode () { return m_Data != null ? m_Data.GetHashCode () : 0; }
	}

	public static class SceneManager
	{
		public static int sceneCount { get { return StandIn.Engine.s_Scenes.Count; } }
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
		public static AsyncOperation UnloadSceneAsync (Scene _scene)
		{
			if (_scene.IsValid ()) StandIn.Engine.Unload (_scene.m_Data);
			// The operation is reported finished at once, where Unity completes an unload over
			// later frames.
			return new AsyncOperation { isDone = true, progress = 1f };
		}
		public static AsyncOperation UnloadSceneAsync (string _name) { return UnloadSceneAsync (GetSceneByName (_name)); }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	[Serializable]
	public class UnityEvent
	{
		internal List<UnityAction> m_Listeners = new List<UnityAction> ();
		public void AddListener (UnityAction _call) { m_Listeners.Add (_call); }
		public void Invoke () { foreach (UnityAction call in m_Listeners.ToArray ()) call (); }
	}
}
