// Stand-in for Unity's engine (Object.Instantiate): a deep copy of the hierarchy that copies serialized fields and points references into the copy at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
	internal static class Cloner
	{
		const int MaxDepth = 10;

		internal static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if ((object)source == null && original is Component) source = ((Component)original).gameObject;
			if ((object)source == null) return CloneAsset(original);

			// Originals to copies, by reference: GameObjects, Transforms and every other component.
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject root = CloneTree(source, map, sources);
			root.name = source.name + "(Clone)";
			foreach (Component c in sources)
			{
				CopyFields(c, map[c], map, 0);
			}
			if (placed)
			{
				root.transform.position = position;
				root.transform.rotation = rotation;
			}
			if (parent != null) root.transform.SetParentQuiet(parent);
			// The copy wakes only now, when all its fields are in place.
			EngineLoop.RefreshTree(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<Component> sources)
		{
			GameObject copy = new GameObject(source.name);
			copy.m_Active = source.m_Active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			sources.Add(source.transform);
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(nc);
				map[c] = nc;
				sources.Add(c);
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map, sources);
				childCopy.transform.SetParentQuiet(copy.transform);
			}
			return copy;
		}

		static Object CloneAsset(Object original)
		{
			MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
			Object copy = (Object)memberwise.Invoke(original, null);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		/// <summary>What Unity serializes: public or [SerializeField] instance fields, not [NonSerialized], const or readonly.</summary>
		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static void CopyFields(object source, object copy, Dictionary<object, object> map, int depth)
		{
			ISerializationCallbackReceiver receiver = source as ISerializationCallbackReceiver;
			if (receiver != null) receiver.OnBeforeSerialize();
			for (Type t = source.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f)) continue;
					object value = f.GetValue(source);
					// Unity's serialized fields are never null: a copy gets an empty value instead.
					if (value == null && depth < MaxDepth) value = EmptyValue(f.FieldType);
					f.SetValue(copy, CopyValue(value, map, depth));
				}
			}
			receiver = copy as ISerializationCallbackReceiver;
			if (receiver != null) receiver.OnAfterDeserialize();
		}

		static object CopyValue(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null) return null;
			object mapped;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			Type t = value.GetType();
			if (t.IsValueType || value is string || value is Delegate) return value;
			if (value is Array)
			{
				Array source = (Array)value;
				if (source.Rank != 1) return value;
				Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++) copy.SetValue(CopyValue(source.GetValue(i), map, depth), i);
				return copy;
			}
			if (IsList(t))
			{
				IList copy = (IList)Activator.CreateInstance(t, true);
				foreach (object item in (IList)value) copy.Add(CopyValue(item, map, depth));
				return copy;
			}
			if (value is UnityEventBase) return ((UnityEventBase)value).CloneWith(map);
			// A [Serializable] class of the game is held by value, so the copy gets its own.
			if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && depth < MaxDepth)
			{
				object copy = New(t);
				CopyFields(value, copy, map, depth + 1);
				return copy;
			}
			// Anything else the engine would not serialize keeps its reference.
			return value;
		}

		/// <summary>What Unity's serializer holds for a null field: "", an empty array or list, a new serializable object.</summary>
		internal static object EmptyValue(Type t)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return t.GetArrayRank() == 1 ? Array.CreateInstance(t.GetElementType(), 0) : null;
			if (IsList(t)) return Activator.CreateInstance(t, true);
			if (t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
				&& t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
			{
				return New(t);
			}
			return null;
		}

		internal static bool IsList(Type t)
		{
			for (; t != null; t = t.BaseType)
			{
				if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return true;
			}
			return false;
		}

		static object New(Type t)
		{
			if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				return Activator.CreateInstance(t, true);
			}
			return RuntimeHelpers.GetUninitializedObject(t);
		}

		/// <summary>
		/// A listener copied into a clone: bound to an object of the copied hierarchy it is bound to the
		/// copy, and a lambda's captured references into the hierarchy are pointed at the copies.
		/// </summary>
		internal static Delegate CopyListener(Delegate d, Dictionary<object, object> map)
		{
			object target = d.Target;
			if (target == null) return d;
			object newTarget = RemapTarget(target, map, 0);
			if (newTarget == target) return d;
			return Delegate.CreateDelegate(d.GetType(), newTarget, d.Method);
		}

		static object RemapTarget(object target, Dictionary<object, object> map, int depth)
		{
			object mapped;
			if (target is Object) return map.TryGetValue(target, out mapped) ? mapped : target;
			if (depth > 3 || !target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false)) return target;
			FieldInfo[] fields = target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			object copy = null;
			foreach (FieldInfo f in fields)
			{
				object v = f.GetValue(target);
				if (v == null || v.GetType().IsValueType) continue;
				object nv = RemapTarget(v, map, depth + 1);
				if (nv == v) continue;
				if (copy == null) copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);
				f.SetValue(copy, nv);
			}
			return copy ?? target;
		}
	}
}
