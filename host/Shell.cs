// The host's typed commands (tap, press, down/move/up, pinch, key, wait, show, quit) over the stand-in engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
	public class Shell
	{
		/// <summary>Each start registers its scenes and loads the first.</summary>
		public static readonly Dictionary<string, Action> Starts = new Dictionary<string, Action>
		{
			{ "house", () => { House.Register (); Duck.RegisterGame (); Knight.Register (); Triangles.Register (); House.Load (); } },
			{ "duck", () => { Duck.Register (); Duck.Load (); } },
			{ "evrovel", () => { Evrovel.Register (); Evrovel.Load (); } },
		};

		/// <summary>Starts anew: everything reset, the start's scenes registered and the first loaded.</summary>
		public void Start (string _start)
		{
			Engine.Reset ();
			LevelButton.all.Clear ();		// the reset destroys no button one by one, so none leaves the index itself
			Build.Placeholders ();
			Starts[_start] ();
			Engine.Step ();
		}

		public void Command (string _line)
		{
			string[] w = _line.Trim ().Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return;
			switch (w[0])
			{
			case "tap":
				Button button = Find<Button> (w[1], w.Length > 2 ? int.Parse (w[2]) : 1);
				if (button == null) { Console.WriteLine ("no button " + w[1]); return; }
				button.onClick.Invoke ();
				Engine.Step ();
				break;
			case "press":
				GameObject go = Find<Transform> (w[1], w.Length > 2 ? int.Parse (w[2]) : 1)?.gameObject;
				if (go == null) { Console.WriteLine ("no object " + w[1]); return; }
				go.SendMessage ("OnPress", true);
				Engine.Step ();
				go.SendMessage ("OnPress", false);
				Engine.Step ();
				break;
			case "down": Engine.TouchDown (F (w[1]), F (w[2])); Engine.Step (); break;
			case "move": Engine.TouchMove (F (w[1]), F (w[2])); Engine.Step (); break;
			case "up": Engine.TouchUp (); Engine.Step (); break;
			case "pinch": Engine.Pinch (w[1] == "out", F (w[2])); Engine.Step (12); break;
			case "key": Engine.Key ((KeyCode)Enum.Parse (typeof (KeyCode), w[1])); Engine.Step (); break;
			case "wait": Engine.Run (F (w[1])); break;
			case "show": Console.Write (Screen ()); break;
			case "quit": Application.Quit (); break;
			default: Console.WriteLine ("unknown command " + w[0]); break;
			}
		}

		static float F (string _s) { return float.Parse (_s, CultureInfo.InvariantCulture); }

		/// <summary>The Nth active component of that type on an object with that name or path.</summary>
		public static T Find<T> (string _name, int _nth = 1) where T : Component
		{
			string[] path = _name.Split ('/');
			List<T> found = new List<T> ();
			foreach (T c in Object.FindObjectsOfType<T> ())
			{
				Transform t = c.transform;
				int i = path.Length - 1;
				while (i >= 0 && t != null && t.name == path[i]) { t = t.parent; i--; }
				if (i < 0) found.Add (c);
			}
			return _nth <= found.Count ? found[_nth - 1] : null;
		}

		static string PathOf (Transform _t) { return _t.parent == null ? _t.name : PathOf (_t.parent) + "/" + _t.name; }

		static string Where (Transform _t)
		{
			Vector3 p = _t.position;
			if (_t.GetComponentInParent<Canvas> () == null && Camera.main != null) p = Camera.main.WorldToScreenPoint (p);
			return string.Format (CultureInfo.InvariantCulture, "({0:F0}, {1:F0})", p.x, p.y);
		}

		/// <summary>Each active text with its path, each active button and sprite with its path and screen position.</summary>
		public static string Screen ()
		{
			StringBuilder sb = new StringBuilder ();
			foreach (Text t in Object.FindObjectsOfType<Text> ()) sb.AppendLine ("text   " + PathOf (t.transform) + " = " + t.text.Replace ("\n", "\\n"));
			foreach (Button b in Object.FindObjectsOfType<Button> ()) sb.AppendLine ("button " + PathOf (b.transform) + " " + Where (b.transform));
			foreach (Image i in Object.FindObjectsOfType<Image> ()) if (i.sprite != null) sb.AppendLine ("sprite " + PathOf (i.transform) + " " + Where (i.transform) + " " + i.sprite.name);
			foreach (SpriteRenderer r in Object.FindObjectsOfType<SpriteRenderer> ()) if (r.sprite != null && r.enabled) sb.AppendLine ("sprite " + PathOf (r.transform) + " " + Where (r.transform) + " " + r.sprite.name);
			return sb.ToString ();
		}
	}
}
