// Stand-in for Unity's engine (UnityEngine.Resources): assets the host registers, and text files from the program's Resources folder.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>();
		static readonly string[] textExtensions = { ".xml", ".txt", ".json", ".bytes" };

		/// <summary>
		/// Host API, not Unity's: an asset the Unity project held. A GameObject becomes a prefab: it
		/// is moved under a hidden inactive root that survives scene loads, so it never wakes.
		/// </summary>
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject) ((GameObject)asset).transform.SetParent(EngineLoop.PrefabRoot, false);
			assets[path] = asset;
		}

		/// <summary>The registered asset, or a TextAsset from Resources/path.(xml|txt|json|bytes); null when there is none.</summary>
		public static T Load<T>(string path) where T : Object
		{
			Object asset;
			if (assets.TryGetValue(path, out asset) && asset is T) return (T)asset;
			if (!typeof(T).IsAssignableFrom(typeof(TextAsset))) return null;
			TextAsset cached;
			// Unity hands back the same asset on every load.
			if (texts.TryGetValue(path, out cached)) return cached as T;
			foreach (string ext in textExtensions)
			{
				string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file))
				{
					TextAsset text = new TextAsset(File.ReadAllText(file));
					text.name = Path.GetFileName(path);
					texts[path] = text;
					return text as T;
				}
			}
			return null;
		}

		public static Object Load(string path)
		{
			return Load<Object>(path);
		}
	}
}
