// Stand-in for Unity's engine (UnityEngine.SceneManagement): scenes built by code the host registers, loaded at the end of a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0f; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		static readonly List<string> names = new List<string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static List<KeyValuePair<string, AsyncOperation>> pending = new List<KeyValuePair<string, AsyncOperation>>();
		static Scene active = new Scene { name = "", buildIndex = -1 };

		/// <summary>
		/// Host API, not Unity's: the code that builds a scene's objects. The build index is the
		/// order of registration.
		/// </summary>
		public static void Register(string sceneName, Action build)
		{
			if (!builders.ContainsKey(sceneName)) names.Add(sceneName);
			builders[sceneName] = build;
		}

		/// <summary>The load happens at the end of the current (or next) Frame().</summary>
		public static void LoadScene(string sceneName)
		{
			LoadSceneAsync(sceneName);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			if (!builders.ContainsKey(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			pending.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
			return op;
		}

		public static Scene GetActiveScene()
		{
			return active;
		}

		/// <summary>Every object not kept by DontDestroyOnLoad is destroyed, the scene is built, then OnLevelWasLoaded is sent.</summary>
		internal static void LoadPending()
		{
			List<KeyValuePair<string, AsyncOperation>> loads = pending;
			pending = new List<KeyValuePair<string, AsyncOperation>>();
			foreach (KeyValuePair<string, AsyncOperation> load in loads)
			{
				EngineLoop.DestroySceneObjects();
				active = new Scene { name = load.Key, buildIndex = names.IndexOf(load.Key) };
				builders[load.Key]();
				EngineLoop.SendToActive("OnLevelWasLoaded", active.buildIndex);
				load.Value.isDone = true;
			}
		}
	}
}
