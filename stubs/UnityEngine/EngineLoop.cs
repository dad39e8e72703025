// Stand-in for Unity's engine (the player loop and UnityEngine.Time): the frame step the host drives, the script messages, and end-of-frame destroys.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Host API, not Unity's: one Frame() is one fixed step of Unity's loop.
	/// </summary>
	public static class EngineLoop
	{
		/// <summary>Fixed frame step in seconds.</summary>
		public static float step = 1f / 30f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly Dictionary<string, MethodInfo> messageCache = new Dictionary<string, MethodInfo>();
		static GameObject prefabRoot;

		/// <summary>Pending Starts, Update, coroutines, end-of-frame destroys, then a queued scene load.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			Time.deltaTime = step * Time.timeScale;
			Time.unscaledDeltaTime = step;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += step;
			Input.BeginFrame();

			List<Behaviour> behaviours = AllBehaviours();
			foreach (Behaviour b in behaviours)
			{
				if (b.isOn && !b.started && !b.isDestroyed)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			// Behaviours made during the Starts above wait for the next frame.
			foreach (Behaviour b in behaviours)
			{
				if (b.isOn && b.started && !b.isDestroyed) Send(b, "Update");
			}

			Coroutines.Resume();
			ProcessDestroys();
			SceneManager.LoadPending();
			ProcessDestroys();
			Input.EndFrame();
		}

		/// <summary>Frame() repeatedly for that many unscaled seconds.</summary>
		public static void Run(float seconds)
		{
			for (double t = 0; t < seconds - 1e-6; t += step)
			{
				Frame();
			}
		}

		/// <summary>Sends OnApplicationQuit to every live behaviour.</summary>
		public static void Quit()
		{
			foreach (Behaviour b in AllBehaviours())
			{
				if (b.awoken && !b.isDestroyed) Send(b, "OnApplicationQuit");
			}
		}

		/// <summary>Sends OnApplicationPause(paused) to every live behaviour.</summary>
		public static void Pause(bool paused)
		{
			foreach (Behaviour b in AllBehaviours())
			{
				if (b.awoken && !b.isDestroyed) Send(b, "OnApplicationPause", paused);
			}
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static List<GameObject> LiveObjects()
		{
			return new List<GameObject>(objects);
		}

		static List<Behaviour> AllBehaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in objects)
			{
				foreach (Component c in go.components)
				{
					if (c is Behaviour) list.Add((Behaviour)c);
				}
			}
			return list;
		}

		/// <summary>The hidden inactive parent of registered prefabs; it survives scene loads.</summary>
		internal static Transform PrefabRoot
		{
			get
			{
				if ((object)prefabRoot == null)
				{
					prefabRoot = new GameObject("Prefabs");
					prefabRoot.m_Active = false;
					prefabRoot.dontDestroyOnLoad = true;
				}
				return prefabRoot.transform;
			}
		}

		/// <summary>
		/// Brings one behaviour's messages in line with its state: Awake the first time its object is
		/// active in the hierarchy, then OnEnable or OnDisable as enabled and active change.
		/// </summary>
		internal static void Refresh(Behaviour b)
		{
			if (b.isDestroyed || (object)b.gameObject == null) return;
			bool active = b.gameObject.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
				if (b.isDestroyed) return;
				active = b.gameObject.activeInHierarchy;
			}
			bool on = b.awoken && active && b.enabled;
			if (on && !b.isOn)
			{
				b.isOn = true;
				Send(b, "OnEnable");
			}
			else if (!on && b.isOn)
			{
				b.isOn = false;
				Send(b, "OnDisable");
			}
			// Deactivating the object stops its coroutines; disabling the script alone does not.
			if (!b.gameObject.activeInHierarchy && b is MonoBehaviour) Coroutines.StopAll((MonoBehaviour)b);
		}

		/// <summary>Refresh for every behaviour in the hierarchy under go, parents first.</summary>
		internal static void RefreshTree(GameObject go)
		{
			foreach (GameObject g in Subtree(go))
			{
				foreach (Component c in new List<Component>(g.components))
				{
					if (c is Behaviour) Refresh((Behaviour)c);
				}
			}
		}

		internal static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> list = new List<GameObject>();
			AddSubtree(go.transform, list);
			return list;
		}

		static void AddSubtree(Transform t, List<GameObject> list)
		{
			list.Add(t.gameObject);
			foreach (Transform child in t.children.ToArray()) AddSubtree(child, list);
		}

		/// <summary>
		/// Calls the named method if the behaviour's class or one of its bases declares it, public or
		/// not. An exception is logged and the loop goes on, as Unity does.
		/// </summary>
		internal static void Send(Behaviour b, string message, params object[] args)
		{
			MethodInfo m = FindMessage(b.GetType(), message);
			if (m == null) return;
			int count = m.GetParameters().Length;
			// A message may leave out its one argument, as OnApplicationPause() may.
			if (count != 0 && count != args.Length) return;
			try
			{
				m.Invoke(b, count == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		static MethodInfo FindMessage(Type type, string message)
		{
			string key = type.AssemblyQualifiedName + ":" + message;
			MethodInfo found;
			if (messageCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == message && m.GetParameters().Length <= 1 && !m.IsAbstract)
					{
						found = m;
						break;
					}
				}
				if (found != null) break;
			}
			messageCache[key] = found;
			return found;
		}

		internal static void QueueDestroy(Object obj)
		{
			if ((object)obj != null && !obj.isDestroyed && !pendingDestroy.Exists(x => ReferenceEquals(x, obj))) pendingDestroy.Add(obj);
		}

		static void ProcessDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object obj = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				DestroyNow(obj);
			}
		}

		/// <summary>OnDisable for every part, then OnDestroy for those that woke, then the objects equal null.</summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj.isDestroyed) return;
			if (obj is GameObject)
			{
				GameObject go = (GameObject)obj;
				List<GameObject> tree = Subtree(go);
				List<Behaviour> behaviours = new List<Behaviour>();
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.components)
					{
						if (c is Behaviour) behaviours.Add((Behaviour)c);
					}
				}
				foreach (Behaviour b in behaviours) Disable(b);
				foreach (Behaviour b in behaviours)
				{
					if (b.awoken) Send(b, "OnDestroy");
				}
				go.transform.SetParentQuiet(null);
				foreach (GameObject g in tree)
				{
					Object.RemoveRef(objects, g);
					foreach (Component c in g.components) c.isDestroyed = true;
					g.isDestroyed = true;
				}
			}
			else if (obj is Component)
			{
				// A Transform cannot be removed from its GameObject.
				if (obj is Transform) return;
				Component c = (Component)obj;
				if (c is Behaviour)
				{
					Behaviour b = (Behaviour)c;
					Disable(b);
					if (b.awoken) Send(b, "OnDestroy");
				}
				Object.RemoveRef(c.gameObject.components, c);
				c.isDestroyed = true;
			}
			else
			{
				obj.isDestroyed = true;
			}
		}

		static void Disable(Behaviour b)
		{
			if (b.isOn)
			{
				b.isOn = false;
				Send(b, "OnDisable");
			}
			if (b is MonoBehaviour) Coroutines.StopAll((MonoBehaviour)b);
		}

		/// <summary>A scene load: every root object not kept by DontDestroyOnLoad goes at once.</summary>
		internal static void DestroySceneObjects()
		{
			foreach (GameObject go in LiveObjects())
			{
				if (!go.isDestroyed && go.transform.parent == null && !go.dontDestroyOnLoad) DestroyNow(go);
			}
		}

		internal static void SendToActive(string message, params object[] args)
		{
			foreach (Behaviour b in AllBehaviours())
			{
				if (b.isOn && !b.isDestroyed) Send(b, message, args);
			}
		}
	}

	public static class Time
	{
		/// <summary>The step times timeScale, fixed for the frame.</summary>
		public static float deltaTime { get; internal set; } = EngineLoop.step;
		public static float unscaledDeltaTime { get; internal set; } = EngineLoop.step;
		/// <summary>Scaled time since the start, as in Unity: it stands still while timeScale is 0.</summary>
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}
}
