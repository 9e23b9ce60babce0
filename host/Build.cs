// What the Unity editor would have saved: small helpers the host's scene builders share to make objects, UI and prefabs.
using System;
using BO.Global;
using Common.Popup;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
	public static class Build
	{
		/// <summary>An object under a parent (or a root of the active scene) at a local position.</summary>
		public static GameObject Go (string _name, Transform _parent = null, float _x = 0, float _y = 0)
		{
			GameObject go = new GameObject (_name);
			if (_parent != null) go.transform.SetParent (_parent, false);
			go.transform.localPosition = new Vector3 (_x, _y, 0);
			return go;
		}

		public static T Add<T> (string _name, Transform _parent = null, float _x = 0, float _y = 0) where T : Component
		{
			return Go (_name, _parent, _x, _y).AddComponent<T> ();
		}

		/// <summary>The orthographic main camera looking at (x, y) from z = -10.</summary>
		public static Camera Camera (float _size, float _x = 0, float _y = 0)
		{
			Camera cam = Add<Camera> ("Main Camera");
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3 (_x, _y, -10);
			cam.orthographicSize = _size;
			return cam;
		}

		/// <summary>A screen-space canvas: its children's positions are screen pixels from the bottom left.</summary>
		public static Transform Canvas (string _name = "Canvas")
		{
			GameObject go = Go (_name);
			go.AddComponent<Canvas> ();
			return go.transform;
		}

		public static Text Text (string _name, Transform _parent, float _x, float _y, string _text = "")
		{
			Text t = Add<Text> (_name, _parent, _x, _y);
			t.text = _text;
			return t;
		}

		public static Image Image (string _name, Transform _parent, float _x = 0, float _y = 0)
		{
			Image i = Add<Image> (_name, _parent, _x, _y);
			i.sprite = Blank (_name);
			return i;
		}

		/// <summary>A button wired to a handler, as the editor wires onClick.</summary>
		public static Button Button (string _name, Transform _parent, float _x, float _y, UnityAction _onClick = null)
		{
			Image img = Image (_name, _parent, _x, _y);
			Button b = img.gameObject.AddComponent<Button> ();
			if (_onClick != null) b.onClick.AddListener (_onClick);
			return b;
		}

		/// <summary>A popup named after its DEFINE.POPUP value (else its class) under "Popup", on a frame, with its close button if given.</summary>
		public static T Popup<T> (Transform _root, DEFINE.POPUP? _idx, Func<T, UnityAction> _close = null) where T : BasePopup
		{
			T p = Add<T> (_idx.HasValue ? _idx.ToString () : "POPUP_" + typeof (T).Name.Substring (5).ToUpper (), _root);
			Image ("Frame", p.transform);
			if (_close != null) Button ("Close", p.transform, 300, 500, _close (p));
			return p;
		}

		/// <summary>A pillar's bar: a kinematic body tagged PaddleBar, its top at its position; a box of _height centred at _offset below, if solid.</summary>
		public static Rigidbody2D Bar (Transform _pillar, float _x, float _y, string _sprite, float _height = 0, float _offset = 0)
		{
			GameObject bar = Go ("Bar", _pillar, _x, _y);
			bar.tag = "PaddleBar";
			bar.AddComponent<SpriteRenderer> ().sprite = Blank (_sprite);
			Rigidbody2D body = bar.AddComponent<Rigidbody2D> ();
			body.bodyType = RigidbodyType2D.Kinematic;
			if (_height == 0) return body;
			BoxCollider2D box = bar.AddComponent<BoxCollider2D> ();
			box.size = new Vector2 (2.6f, _height);
			box.offset = new Vector2 (0, _offset);
			return body;
		}

		/// <summary>A particle system with the component that runs it.</summary>
		public static T Particle<T> (Transform _parent, string _name = "Particle") where T : Component
		{
			GameObject go = Go (_name, _parent);
			go.AddComponent<ParticleSystem> ();
			return go.AddComponent<T> ();
		}

		/// <summary>The music and effect sound objects SoundMgr copies; an effect removes itself once played.</summary>
		public static void Sounds ()
		{
			Prefab ("Sound/BGM/BGM_Object", () => Add<AudioSource> ("BGM_Object").gameObject);
			Prefab ("Sound/SFX/SFX_Object", () => Add<AudioSource> ("SFX_Object").gameObject.AddComponent<ELNOVO.util.SFXSound> ().gameObject);
		}

		/// <summary>A prefab under a Resources path: built once, the first time it is loaded.</summary>
		public static void Prefab (string _path, Func<GameObject> _builder) { Engine.RegisterResource (_path, _builder); }

		public static Sprite Blank (string _name)
		{
			Sprite s = Sprite.Create (new Texture2D (4, 4), new Rect (0, 0, 100, 100), new Vector2 (0.5f, 0.5f));
			s.name = _name;
			return s;
		}

		/// <summary>The blank art and sounds the game loads by path where no prefab is registered.</summary>
		public static void Placeholders ()
		{
			Engine.RegisterPlaceholder (typeof (Sprite), Blank);
			Engine.RegisterPlaceholder (typeof (Texture2D), p => new Texture2D (4, 4) { name = p });
			Engine.RegisterPlaceholder (typeof (AudioClip), p => AudioClip.Create (p, 44100, 1, 44100, false));
			Engine.RegisterPlaceholder (typeof (Object), p => p.StartsWith ("Sound/") ? AudioClip.Create (p, 44100, 1, 44100, false) : null);		// SoundMgr loads clips untyped
		}
	}
}
