// Stand-in for the Unity engine's PlayerPrefs: kept in PlayerPrefs.json in persistentDataPath (plain; see README).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	/// <summary>Written to the file on Save() and when the application quits; a missing key gives the default.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> s_Ints = new Dictionary<string, int>();
		static readonly Dictionary<string, string> s_Strings = new Dictionary<string, string>();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		public static int GetInt(string key, int defaultValue) { int v; return s_Ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key) { string v; return s_Strings.TryGetValue(key, out v) ? v : ""; }

		public static void SetInt(string key, int value) { DeleteKey(key); s_Ints[key] = value; }
		public static void SetString(string key, string value) { DeleteKey(key); s_Strings[key] = value; }

		public static void DeleteKey(string key) {
			s_Ints.Remove(key);
			s_Strings.Remove(key);
		}

		public static void Save() {
			if(Application.persistentDataPath == null)
				return;
			Dictionary<string, object> all = new Dictionary<string, object>();
			all["int"] = s_Ints;
			all["string"] = s_Strings;
			File.WriteAllText(FilePath, JsonSerializer.Serialize(all, new JsonSerializerOptions { WriteIndented = true }));
		}

		internal static void Load() {
			s_Ints.Clear();
			s_Strings.Clear();
			if(!File.Exists(FilePath))
				return;
			using(JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath))) {
				JsonElement e;
				if(doc.RootElement.TryGetProperty("int", out e))
					foreach(JsonProperty p in e.EnumerateObject())
						s_Ints[p.Name] = p.Value.GetInt32();
				if(doc.RootElement.TryGetProperty("string", out e))
					foreach(JsonProperty p in e.EnumerateObject())
						s_Strings[p.Name] = p.Value.GetString();
			}
		}
	}
}
