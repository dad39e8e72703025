/*
 * Holds the game's current language and picks an English or Korean variant of an action or string
 * from it.
 */
using System;
using UnityEngine;

public sealed class LanguageUtil
{
	private static SystemLanguage language = SystemLanguage.Unknown;

	/// <summary>
	/// The first read loads Application.systemLanguage. Assigning Unknown makes the next read query
	/// the system language again.
	/// </summary>
	public static SystemLanguage Language
	{
		get
		{
			if (language == SystemLanguage.Unknown)
			{
				language = Application.systemLanguage;
			}
			return language;
		}
		set
		{
			language = value;
		}
	}

	/// <summary>
	/// Only English and Korean have their own cases; every other language falls through to the
	/// default and runs _en.
	/// </summary>
	public static void SelectByLanguage(Action _en, Action _ja, Action _ko)
	{
		switch (LanguageUtil.Language)
		{
			case SystemLanguage.English:
				_en();
				break;
			case SystemLanguage.Korean:
				_ko();
				break;

			default:
				_en();
				break;
		}
	}

	/// <summary>
	/// Korean returns _ko, and every other language returns _en, the same choice SelectByLanguage
	/// makes.
	/// </summary>
	public static string SelectString(string _en, string _ko)
	{
		switch (LanguageUtil.Language)
		{
			case SystemLanguage.English:
				return _en;
			case SystemLanguage.Korean:
				return _ko;

			default:
				return _en;
		}
	}
}
