// Stand-in for Unity's engine (UnityEngine.PlayerPrefs): ints, floats and strings by key, kept in a file under persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		/// <summary>The values of the file under the current persistentDataPath, read again when that path changes.</summary>
		static Dictionary<string, object> Values
		{
			get
			{
				string file = FilePath();
				if (values == null || loadedFrom != file)
				{
					values = new Dictionary<string, object>();
					loadedFrom = file;
					if (File.Exists(file))
					{
						foreach (KeyValuePair<string, JToken> pair in JObject.Parse(File.ReadAllText(file)))
						{
							if (pair.Value.Type == JTokenType.Integer) values[pair.Key] = (int)pair.Value;
							else if (pair.Value.Type == JTokenType.Float) values[pair.Key] = (float)pair.Value;
							else values[pair.Key] = (string)pair.Value;
						}
					}
				}
				return values;
			}
		}

		static string FilePath()
		{
			return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			Save();
		}

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		/// <summary>Every change is written at once, so this only rewrites the file.</summary>
		public static void Save()
		{
			JObject json = new JObject();
			foreach (KeyValuePair<string, object> pair in Values) json[pair.Key] = JToken.FromObject(pair.Value);
			File.WriteAllText(FilePath(), json.ToString());
		}
	}
}
