using UnityEngine;

/// <summary>
/// On/off flags kept in PlayerPrefs, apart from the save files, so a data reset leaves them as
/// they are. Every flag starts false.
/// </summary>
public static class DataManager
{
	public enum boolData
	{
		GameGuide,
		CheckDeletedBefore,
		EnemyActionCheat,
		PlayerDamageCheat,
		EnemyDamageCheat
	}

	public static bool GetBool(boolData _key)
	{
		return PlayerPrefs.GetInt(_key.ToString(), 0) == 1;
	}

	public static void SetBool(boolData _key, bool _value)
	{
		PlayerPrefs.SetInt(_key.ToString(), _value ? 1 : 0);
	}
}
