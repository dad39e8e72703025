// Stand-in for Unity's engine (UnityEngine.PlayerPrefs): ints by key, kept in a file under persistentDataPath.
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
							values[pair.Key] = (int)pair.Value;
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

		/// <summary>Every change is written at once, so this only rewrites the file.</summary>
		public static void Save()
		{
			JObject json = new JObject();
			foreach (KeyValuePair<string, object> pair in Values) json[pair.Key] = JToken.FromObject(pair.Value);
			File.WriteAllText(FilePath(), json.ToString());
		}
	}
}
