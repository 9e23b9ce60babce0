// Stand-in for Easy Save 2's ES2: each key is kept as a JSON file under Application.persistentDataPath.
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

public class ES2
{
	// Public fields of classes are written as well as properties.
	static JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true, NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals };

	static string PathOf (string _key)
	{
		return Path.Combine (Application.persistentDataPath, _key);
	}

	public static void Init () { }

	public static bool Exists (string _key)
	{
		return File.Exists (PathOf (_key));
	}

	public static void Save<T> (T _value, string _key)
	{
		Directory.CreateDirectory (Application.persistentDataPath);
		File.WriteAllText (PathOf (_key), JsonSerializer.Serialize (_value, _options));
	}

	public static T Load<T> (string _key)
	{
		return JsonSerializer.Deserialize<T> (File.ReadAllText (PathOf (_key)), _options);
	}

	// Fills the public fields of an existing object with the stored values (no new object is made).
	public static void Load<T> (string _key, T _existing)
	{
		using (JsonDocument doc = JsonDocument.Parse (File.ReadAllText (PathOf (_key)))) {
			foreach (JsonProperty p in doc.RootElement.EnumerateObject ()) {
				FieldInfo f = _existing.GetType ().GetField (p.Name, BindingFlags.Public | BindingFlags.Instance);
				if (f != null && !f.IsInitOnly)
					f.SetValue (_existing, p.Value.Deserialize (f.FieldType, _options));
			}
		}
	}
}
