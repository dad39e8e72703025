// Stand-in for Unity's engine (UnityEngine.Object): names, destroyed objects that compare equal to null, Instantiate, Destroy and the object searches.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = "";
		/// <summary>Set at the end of the frame in which Destroy was called; from then on the object equals null.</summary>
		internal bool isDestroyed;

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		static bool IsNull(Object o)
		{
			return (object)o == null || o.isDestroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x);
			bool yNull = IsNull(y);
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public override bool Equals(object other)
		{
			// Like Unity's, a destroyed object equals null and any other destroyed object.
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Removes by reference: Equals would take one destroyed object for another.</summary>
		internal static void RemoveRef<T>(List<T> list, T item) where T : Object
		{
			int i = list.FindIndex(x => ReferenceEquals(x, item));
			if (i >= 0) list.RemoveAt(i);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original, null, false, default(Vector3), default(Quaternion));
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Cloner.Clone(original, parent, false, default(Vector3), default(Quaternion));
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Cloner.Clone(original, null, true, position, rotation);
		}

		/// <summary>Takes effect at the end of the frame: OnDisable, then OnDestroy, then the object equals null.</summary>
		public static void Destroy(Object obj)
		{
			EngineLoop.QueueDestroy(obj);
		}

		/// <summary>Keeps the object's GameObject through scene loads (only root objects, as in Unity).</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).gameObject;
			if ((object)go != null) go.dontDestroyOnLoad = true;
		}

		/// <summary>Components of the type on active GameObjects (or the active GameObjects themselves).</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in EngineLoop.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type == typeof(GameObject))
				{
					found.Add(go);
					continue;
				}
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c)) found.Add(c);
				}
			}
			return found.ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] found = FindObjectsOfType(typeof(T));
			T[] result = new T[found.Length];
			for (int i = 0; i < found.Length; i++) result[i] = (T)found[i];
			return result;
		}
	}
}
