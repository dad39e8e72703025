// Stand-in for Unity's engine (UnityEngine.JsonUtility): Unity's JSON rules on top of Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	/// <summary>
	/// Only public and [SerializeField] fields, never properties; only types Unity serializes
	/// (primitives, enums, strings, the game's [Serializable] classes and structs, arrays and lists
	/// of those). A [Serializable] class deriving from Dictionary is a plain object of its fields.
	/// Objects are replaced, not filled in place.
	/// </summary>
	public static class JsonUtility
	{
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings
		{
			ContractResolver = new UnityContractResolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace,
		};

		public static string ToJson(object obj)
		{
			return ToJson(obj, false);
		}

		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
		}

		public static T FromJson<T>(string json)
		{
			// Newtonsoft reads a top-level JSON array or plain value here too, so this stub
			// returns it as T, unlike Unity, which throws an ArgumentException because the JSON
			// must represent an object type.
			return JsonConvert.DeserializeObject<T>(json, settings);
		}

		sealed class UnityContractResolver : DefaultContractResolver
		{
			protected override JsonContract CreateContract(Type objectType)
			{
				if (IsDictionary(objectType)) return CreateObjectContract(objectType);
				return base.CreateContract(objectType);
			}

			protected override JsonObjectContract CreateObjectContract(Type objectType)
			{
				JsonObjectContract contract = base.CreateObjectContract(objectType);
				if (typeof(ISerializationCallbackReceiver).IsAssignableFrom(objectType))
				{
					contract.OnSerializingCallbacks.Add((o, context) => ((ISerializationCallbackReceiver)o).OnBeforeSerialize());
					contract.OnDeserializedCallbacks.Add((o, context) => ((ISerializationCallbackReceiver)o).OnAfterDeserialize());
				}
				return contract;
			}

			protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
			{
				List<JsonProperty> properties = new List<JsonProperty>();
				for (Type t = type; t != null && t.Assembly != typeof(object).Assembly && !IsEngineBase(t); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!Cloner.IsSerialized(f) || !Supported(f.FieldType)) continue;
						JsonProperty p = CreateProperty(f, memberSerialization);
						p.Readable = true;
						p.Writable = true;
						p.Ignored = false;
						p.ValueProvider = new NeverNull(p.ValueProvider, f.FieldType);
						properties.Add(p);
					}
				}
				return properties;
			}

			/// <summary>Unity writes a null string as "", a null list as [] and a null object with its defaults.</summary>
			sealed class NeverNull : IValueProvider
			{
				readonly IValueProvider inner;
				readonly Type type;

				public NeverNull(IValueProvider inner, Type type)
				{
					this.inner = inner;
					this.type = type;
				}

				public object GetValue(object target) { return inner.GetValue(target) ?? Cloner.EmptyValue(type); }

				public void SetValue(object target, object value) { inner.SetValue(target, value); }
			}

			static bool IsEngineBase(Type t)
			{
				return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
			}

			static bool IsDictionary(Type t)
			{
				for (Type b = t.BaseType; b != null; b = b.BaseType)
				{
					if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(Dictionary<,>)) return true;
				}
				return false;
			}

			/// <summary>The field types Unity's serializer writes.</summary>
			static bool Supported(Type t)
			{
				if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
				if (t.IsArray) return t.GetArrayRank() == 1 && SupportedElement(t.GetElementType());
				if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SupportedElement(t.GetGenericArguments()[0]);
				if (typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
				return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && t.Assembly != typeof(object).Assembly;
			}

			static bool SupportedElement(Type t)
			{
				if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))) return false;
				return Supported(t);
			}
		}
	}
}
