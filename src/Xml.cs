using System;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// String tables of the current language. Each element enum names one table of the language file
/// (SystemElement is the System table, and so on) and each member one key in it.
/// </summary>
public sealed class Xml
{
	private const string PATH_EN = "Xml/English";
	private const string PATH_KO = "Xml/Korean";

	// None is in no table, so an unset LanguageEventListener field gives string.Empty.
	public enum SystemElement
	{
		None, Login, Logout, LoginInfo, LogoutQuestion, SuccessLogin, FailLogin, SuccessSave, FailSave, FailOpen
	}

	public enum ResourceElement
	{
		None, Shop, PaidShop, ThankPurchase, DinoCoin, Price, Receive, WatchReward, WatchRewardResult1,
		WatchRewardResult2, RewardDouble, RewardFail1, RewardFail2, RewardFail3, PurchaseFailed
	}

	public enum UIElement
	{
		None, Default, Option, Language, Gacha, DinoGacha, DinoBattle, DinoSetting, AllUnlock, HowTo, AttackGuide,
		Battle, BattleStart, RandomBattleStart, ChooseDino, BuyDino, BuyStory, BuySkin, BuyMotion, CoinEnough,
		CoinGetTip, Complete, Dino, New, Stroy, Skin, Skin0, Motion
	}

	public enum BattleElement
	{
		None, Attack, Smash, Defence, Victory3, Defeat3, AdContinue, Surrender, SurrenderBattle
	}

	// The dino tables are keyed by "Dino" + the DinoSetting key.
	public enum DinoNameElement
	{
		None, Dino1, Dino2, Dino3, Dino4, Dino5, Dino7, Dino8, Dino9, Dino11, Dino12, Dino13, Dino14, Dino15, Dino16,
		Dino17, Dino18, Dino19, Dino21, Dino31, Dino46, Dino60, Dino61, Dino62, Dino63, Dino64, Dino65, Dino66
	}

	public enum DinoStoryElement
	{
		None, Dino1, Dino2, Dino3, Dino4, Dino5, Dino7, Dino8, Dino9, Dino11, Dino12, Dino13, Dino14, Dino15, Dino16,
		Dino17, Dino18, Dino19, Dino21, Dino31, Dino46, Dino60, Dino61, Dino62, Dino63, Dino64, Dino65, Dino66
	}

	public enum DinoSkinName1Element
	{
		None, Dino1, Dino2, Dino3, Dino4, Dino5, Dino7, Dino8, Dino9, Dino11, Dino12, Dino13, Dino14, Dino15, Dino16,
		Dino17, Dino18, Dino19, Dino21, Dino31, Dino46, Dino60, Dino61, Dino62, Dino63, Dino64, Dino65, Dino66
	}

	public enum DinoSkinName2Element
	{
		None, Dino1, Dino2, Dino3, Dino4, Dino5, Dino7, Dino8, Dino9, Dino11, Dino12, Dino13, Dino14, Dino15, Dino16,
		Dino17, Dino18, Dino19, Dino21, Dino31, Dino46, Dino60, Dino61, Dino62, Dino63, Dino64, Dino65, Dino66
	}

	public enum DinoSkinName3Element
	{
		None, Dino1, Dino2, Dino3, Dino4, Dino5, Dino7, Dino8, Dino9, Dino11, Dino12, Dino13, Dino14, Dino15, Dino16,
		Dino17, Dino18, Dino19, Dino21, Dino31, Dino46, Dino60, Dino61, Dino62, Dino63, Dino64, Dino65, Dino66
	}

	// Tables the scripts look up by key. Load replaces them when the language changes.
	public static Dictionary<string, string> UI;
	public static Dictionary<string, string> DinoName;
	public static Dictionary<string, string> DinoSkinName1;
	public static Dictionary<string, string> DinoSkinName2;
	public static Dictionary<string, string> DinoSkinName3;

	private static Dictionary<string, Dictionary<string, string>> tables;
	private static string loadedPath;

	public static string GetXmlString<T>(T _element) where T : struct, Enum
	{
		Load();

		// "SystemElement" reads the "System" table.
		string tableName = typeof(T).Name.Substring(0, typeof(T).Name.Length - "Element".Length);

		Dictionary<string, string> table;
		tables.TryGetValue(tableName, out table);
		return Find(table, _element.ToString());
	}

	/// <summary>
	/// _table is one of the public tables; it is passed by ref so it is read after Load has
	/// replaced it.
	/// </summary>
	public static string GetXmlString(ref Dictionary<string, string> _table, string _key)
	{
		Load();

		return Find(_table, _key);
	}

	private static string Find(Dictionary<string, string> _table, string _key)
	{
		string value;
		if (_table != null && _table.TryGetValue(_key, out value))
		{
			return value;
		}
		return string.Empty;
	}

	/// <summary>
	/// Reads the file of the current language, unless it is the one already loaded, so the first
	/// lookup after a language change reads the new file.
	/// </summary>
	private static void Load()
	{
		string path = LanguageUtil.SelectString(PATH_EN, PATH_KO);
		if (path == loadedPath)
		{
			return;
		}

		// <Strings><Table><Key>text</Key>...</Table>...</Strings>
		XDocument document = XDocument.Parse(Resources.Load<TextAsset>(path).text);
		tables = new Dictionary<string, Dictionary<string, string>>();
		foreach (XElement table in document.Root.Elements())
		{
			Dictionary<string, string> strings = new Dictionary<string, string>();
			foreach (XElement str in table.Elements())
			{
				strings[str.Name.LocalName] = str.Value;
			}
			tables[table.Name.LocalName] = strings;
		}

		tables.TryGetValue("UI", out UI);
		tables.TryGetValue("DinoName", out DinoName);
		tables.TryGetValue("DinoSkinName1", out DinoSkinName1);
		tables.TryGetValue("DinoSkinName2", out DinoSkinName2);
		tables.TryGetValue("DinoSkinName3", out DinoSkinName3);
		loadedPath = path;
	}
}
