// Stand-in for SmartLocalization's LanguageManager: reads key=value files src/Resources/Language.<culture>.txt.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SmartLocalization
{
	public delegate void ChangeLanguageEventHandler (LanguageManager _languageManager);

	public class LanguageManager
	{
		static LanguageManager _inst;

		public static LanguageManager Instance {
			get {
				if (_inst == null)
					_inst = new LanguageManager ();
				return _inst;
			}
		}

		public static bool HasInstance { get { return _inst != null; } }

		public event ChangeLanguageEventHandler OnChangeLanguage;

		string _folder;
		List<SmartCultureInfo> _supported = new List<SmartCultureInfo> ();
		Dictionary<string, string> _texts = new Dictionary<string, string> ();

		// The cultures with a file are the supported ones; en-US is loaded first where it has one.
		LanguageManager ()
		{
			string dir = AppContext.BaseDirectory;
			while (dir != null && !Directory.Exists (Path.Combine (dir, "src", "Resources")))
				dir = Path.GetDirectoryName (dir.TrimEnd (Path.DirectorySeparatorChar));
			if (dir == null)
				return;
			_folder = Path.Combine (dir, "src", "Resources");
			foreach (string file in Directory.GetFiles (_folder, "Language.*.txt")) {
				string name = Path.GetFileNameWithoutExtension (file);
				_supported.Add (new SmartCultureInfo (name.Substring ("Language.".Length)));
			}
			_supported.Sort ((a, b) => string.CompareOrdinal (a.languageCode, b.languageCode));
			if (IsCultureSupported ("en-US"))
				Load ("en-US");
			else if (_supported.Count > 0)
				Load (_supported[0].languageCode);
		}

		bool IsCultureSupported (string _code)
		{
			return _supported.Exists (c => c.languageCode == _code);
		}

		// Each line is key=value (split at the first '='); "\n" in a value is a line break.
		void Load (string _code)
		{
			_texts.Clear ();
			foreach (string line in File.ReadAllLines (Path.Combine (_folder, "Language." + _code + ".txt"))) {
				int eq = line.IndexOf ('=');
				if (eq > 0)
					_texts[line.Substring (0, eq).Trim ()] = line.Substring (eq + 1).Replace ("\\n", "\n");
			}
		}

		public int NumberOfSupportedLanguages { get { return _supported.Count; } }

		public List<SmartCultureInfo> GetSupportedLanguages ()
		{
			return new List<SmartCultureInfo> (_supported);
		}

		public List<string> GetAllKeys ()
		{
			return new List<string> (_texts.Keys);
		}

		// Null where the current language has no such key.
		public string GetTextValue (string _key)
		{
			string value;
			return _texts.TryGetValue (_key, out value) ? value : null;
		}

		// No font assets are shipped here.
		public Font GetFont (string _key)
		{
			return null;
		}

		public void ChangeLanguage (SmartCultureInfo _culture)
		{
			ChangeLanguage (_culture.languageCode);
		}

		// An unsupported culture keeps the current language.
		public void ChangeLanguage (string _code)
		{
			if (!IsCultureSupported (_code))
				return;
			Load (_code);
			if (OnChangeLanguage != null)
				OnChangeLanguage (this);
		}

		// The device language is Application.systemLanguage; a culture matches by its language part ("ko" of "ko-KR").
		public SmartCultureInfo GetDeviceCultureIfSupported ()
		{
			string code;
			if (!_languageCodes.TryGetValue (Application.systemLanguage.ToString (), out code))
				return null;
			return _supported.Find (c => c.languageCode == code || c.languageCode.StartsWith (code + "-"));
		}

		static Dictionary<string, string> _languageCodes = new Dictionary<string, string> {
			{ "English", "en" }, { "Korean", "ko" }, { "Russian", "ru" }
		};
	}
}
