// Stand-in for Unity's engine (UnityEngine.GameObject): components, activation with its messages, and the name search.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool m_Active = true;
		internal bool dontDestroyOnLoad;
		readonly RectTransform m_Transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new RectTransform();
			Attach(m_Transform);
			EngineLoop.Register(this);
		}

		/// <summary>Every transform is a RectTransform here.</summary>
		public Transform transform { get { return m_Transform; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_Active; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.parent)
				{
					if (!t.gameObject.m_Active) return false;
				}
				return true;
			}
		}

		/// <summary>Sends Awake (first time), OnEnable or OnDisable through the hierarchy when activeInHierarchy changes.</summary>
		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			m_Active = value;
			EngineLoop.RefreshTree(this);
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			components.Add(c);
		}

		/// <summary>On an active object the component gets Awake and OnEnable before this returns.</summary>
		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			if (c is Behaviour) EngineLoop.Refresh((Behaviour)c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T) return (T)(object)c;
			}
			return default(T);
		}

		/// <summary>The object itself first, then its children depth first; inactive objects only when asked.</summary>
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			if (!includeInactive && !activeInHierarchy) return default(T);
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in m_Transform.children)
			{
				T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
				if (found != null) return found;
			}
			return default(T);
		}

		/// <summary>The first active object with this name; a name with '/' is a path from a parent down.</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			bool fromRoot = name.StartsWith("/");
			foreach (GameObject go in EngineLoop.LiveObjects())
			{
				if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform;
				bool match = true;
				for (int i = parts.Length - 2; i >= 0 && match; i--)
				{
					t = t.parent;
					match = t != null && t.gameObject.name == parts[i];
				}
				if (match && fromRoot && t.parent != null) match = false;
				if (match) return go;
			}
			return null;
		}
	}
}
