using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A Dictionary that JsonUtility can store: the pairs are copied into two parallel lists before
/// serializing and rebuilt from them after deserializing. Declare a non-generic subclass for the
/// field, as DinoData.dictionary does.
/// </summary>
[Serializable]
public class DictionarySerialization<TKey, TValue> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver
{
	[SerializeField]
	List<TKey> keys = new List<TKey>();

	[SerializeField]
	List<TValue> values = new List<TValue>();

	public void OnBeforeSerialize()
	{
		keys.Clear();
		values.Clear();
		foreach (KeyValuePair<TKey, TValue> pair in this)
		{
			keys.Add(pair.Key);
			values.Add(pair.Value);
		}
	}

	/// <summary>
	/// Clears first, so pairs a constructor added are replaced by the stored ones.
	/// </summary>
	public void OnAfterDeserialize()
	{
		Clear();
		for (int i = 0; i < keys.Count; i++)
		{
			Add(keys[i], values[i]);
		}
	}
}
