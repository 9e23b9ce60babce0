// Stand-in for Unity's runtime services: Time, Input, Screen, Debug, Application, PlayerPrefs, Resources, attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Engine = UnityEngine.StandIn.Engine;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float fixedTime { get; private set; }
		public static float fixedDeltaTime { get; set; }
		public static float maximumDeltaTime { get; set; }
		public static float timeScale { get; set; }
		public static int frameCount { get; private set; }

		internal static void Reset ()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = fixedTime = 0;
			fixedDeltaTime = 0.02f;
			maximumDeltaTime = 0.3333333f;
			timeScale = 1;
			frameCount = 0;
		}
		static float s_fFrameDelta;
		internal static void BeginFrame ()
		{
			frameCount++;
			unscaledDeltaTime = Engine.FrameTime;
			unscaledTime += unscaledDeltaTime;
			// deltaTime is not capped by maximumDeltaTime here, unlike Unity, which clamps long
			// frames to it.
			deltaTime = s_fFrameDelta = Engine.FrameTime * timeScale;
			time += deltaTime;
		}
		internal static void BeginFixed () { fixedTime += fixedDeltaTime; deltaTime = fixedDeltaTime; }
		internal static void EndFixed () { deltaTime = s_fFrameDelta; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		// what the host queued: each entry takes one frame
		static readonly Queue<Action> s_Events = new Queue<Action> ();
		static readonly List<Touch> s_Touches = new List<Touch> ();
		static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode> ();
		static Vector2 s_Pos, s_Prev;
		static bool s_bHeld, s_bDown, s_bUp;

		public static Vector3 mousePosition { get { return s_Pos; } }
		/// <summary>
		/// Only button 0 is ever reported in this stub, while Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton (int _button) { return _button == 0 && s_bHeld; }
		public static bool GetMouseButtonDown (int _button) { return _button == 0 && s_bDown; }
		public static bool GetMouseButtonUp (int _button) { return _button == 0 && s_bUp; }
		public static int touchCount { get { return s_Touches.Count; } }
		public static Touch GetTouch (int _index) { return s_Touches[_index]; }
		public static Touch[] touches { get { return s_Touches.ToArray (); } }
		public static bool GetKeyDown (KeyCode _key) { return s_Keys.Contains (_key); }

		internal static void Reset ()
		{
			s_Events.Clear ();
			s_Touches.Clear ();
			s_Keys.Clear ();
			s_bHeld = s_bDown = s_bUp = false;
			s_Pos = s_Prev = Vector2.zero;
		}

		internal static void Queue (Vector2? _pos, bool _held) { s_Events.Enqueue (() => Apply (_pos ?? s_Pos, _held)); }
		internal static void QueueKey (KeyCode _key) { s_Events.Enqueue (() => s_Keys.Add (_key)); }
		internal static void QueuePinch (bool _out, float _amount)
		{
			Vector2 c = s_Pos;
			const int steps = 10;
			for (int i = 0; i <= steps + 1; i++)
			{
				int step = i;
				s_Events.Enqueue (() =>
				{
					float half = 50 + (_out ? step : steps - step) * _amount / steps / 2;
					TouchPhase ph = step == 0 ? TouchPhase.Began : (step > steps ? TouchPhase.Ended : TouchPhase.Moved);
					if (step > steps) half = 50 + (_out ? steps : 0) * _amount / steps / 2;
					s_Touches.Clear ();
					s_Touches.Add (new Touch { position = c - new Vector2 (half, 0), phase = ph });
					s_Touches.Add (new Touch { position = c + new Vector2 (half, 0), phase = ph });
				});
			}
		}

		static void Apply (Vector2 _pos, bool _held)
		{
			s_Prev = s_Pos;
			s_Pos = _pos;
			s_bDown = _held && !s_bHeld;
			s_bUp = !_held && s_bHeld;
			s_bHeld = _held;
			s_Touches.Clear ();
			if (s_bHeld || s_bUp)
			{
				TouchPhase ph = s_bDown ? TouchPhase.Began : (s_bUp ? TouchPhase.Ended : (s_Pos == s_Prev ? TouchPhase.Stationary : TouchPhase.Moved));
				s_Touches.Add (new Touch { position = s_Pos, phase = ph });
			}
		}

		// the frame's input: the next queued event, else the held finger stays where it is
		internal static void BeginFrame ()
		{
			s_Keys.Clear ();
			if (s_Events.Count > 0) { s_Events.Dequeue () (); return; }
			if (s_Touches.Count == 2 && s_Touches[0].phase == TouchPhase.Ended) s_Touches.Clear ();
			if (s_bDown || s_bUp || s_Touches.Count == 1) Apply (s_Pos, s_bHeld);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Width and height are settable fixed values here, while Unity's are read-only and report
		/// the real screen.
		/// </summary>
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
	}

	public class Logger
	{
		public bool logEnabled { get; set; } = true;
	}

	public static class Debug
	{
		public static Logger unityLogger { get; } = new Logger ();
		public static void Log (object _message) { if (unityLogger.logEnabled) Engine.Log (_message == null ? "Null" : _message.ToString ()); }
		/// <summary>
		/// Errors go through Log as plain messages in this stub, unlike Unity, which logs them with
		/// the error type.
		/// </summary>
		public static void LogError (object _message) { Log (_message); }
		public static void LogException (Exception _e) { Engine.Log (_e.ToString ()); }
	}

	public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, tvOS = 31 }

	public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, Russian = 30, Spanish = 34 }

	public static class Application
	{
		/// <summary>
		/// Platform, mobile flag and identifier are fixed values in this stub, and OpenURL only
		/// logs the address instead of opening it as Unity does.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isMobilePlatform { get { return false; } }
		public static string identifier { get { return "com.game.house"; } }
		public static int targetFrameRate { get; set; }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable ("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty (p)) p = Path.Combine (Directory.GetCurrentDirectory (), "save");
				Directory.CreateDirectory (p);
				return p;
			}
		}
		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = (Environment.GetEnvironmentVariable ("LANG") ?? "").ToLowerInvariant ();
				if (lang.StartsWith ("ko")) return SystemLanguage.Korean;
				if (lang.StartsWith ("ru")) return SystemLanguage.Russian;
				if (lang.StartsWith ("ja")) return SystemLanguage.Japanese;
				if (lang.StartsWith ("zh")) return SystemLanguage.Chinese;
				if (lang.StartsWith ("fr")) return SystemLanguage.French;
				if (lang.StartsWith ("de")) return SystemLanguage.German;
				if (lang.StartsWith ("es")) return SystemLanguage.Spanish;
				return SystemLanguage.English;
			}
		}
		public static void OpenURL (string _url) { Debug.Log ("OpenURL: " + _url); }
		public static void Quit () { Engine.QuitRequested = true; }
	}

	// Saved settings: one JSON file of key/value pairs under Application.persistentDataPath.
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> s_Values;
		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "playerprefs.json"); } }

		internal static void Reload () { s_Values = null; }
		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (s_Values == null)
					s_Values = File.Exists (FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>> (File.ReadAllText (FilePath)) : new Dictionary<string, JsonElement> ();
				return s_Values;
			}
		}
		/// <summary>
		/// Each set writes the whole file at once, unlike Unity, which keeps changes in memory
		/// until Save or quitting.
		/// </summary>
		static void Set (string _key, object _value) { Values[_key] = JsonSerializer.SerializeToElement (_value); Save (); }
		public static void SetInt (string _key, int _value) { Set (_key, _value); }
		public static int GetInt (string _key, int _default = 0) { JsonElement e; return Values.TryGetValue (_key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32 () : _default; }
		public static void Save () { File.WriteAllText (FilePath, JsonSerializer.Serialize (Values)); }
	}

	public static class Resources
	{
		public static Object Load (string _path) { return Load (_path, typeof (Object)); }
		public static T Load<T> (string _path) where T : Object { return (T)Load (_path, typeof (T)); }
		public static Object Load (string _path, Type _type) { return Engine.Resource (_path, _type); }
	}

	[AttributeUsage (AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage (AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage (AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute (string _tip) { } }
	[AttributeUsage (AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute (string _header) { } }
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type;
		public RequireComponent (Type _type) { m_Type = _type; }
	}
}
