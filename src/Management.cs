using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class Management : MonoBehaviour
{
	public PublicData publicData;
	public Scene01 scene01;
	public Buttons buttons;
	public BuyQuestion buyQuestion;

	[Space(20)]
	public Transform content;
	[Space(20)]
	public GameObject cardPrefab;

	// The player's dino: its name and its four skins, 0 being the default one
	[Header("Skin")]
	public Text dinoNameText;
	public Image[] skinImages;
	public Text[] skinTexts;

	// The seven motion slots of the current skin: 0-2 attack, 3-4 smash, 5-6 defence
	[Header("Motion")]
	public Image[] motionImages;
	public Text[] motionTexts;

	[Header("Story")]
	public Image storyImage;
	public GameObject storyObject;
	public Text storyText;

	[Header("UI Lnaguage")]
	public Text dinoSetting;
	public Text skinTitle;
	public Text motionTitle;
	public Text storyTitle;

	List<DinoCard> cardList = new List<DinoCard>();

	private Dictionary<int, DinoData.Dino> data;
	private Dictionary<int, DinoSetting.Dino> setting;

	private int playerIndex;
	private int playerNumber;

	// Equipped items are framed like the player's card, locked ones are grayed
	private readonly Color selectColor = new Color32(70, 250, 70, 255);
	private readonly Color unlockColor = Color.white;
	private readonly Color lockColor = Color.gray;

	void Awake()
	{
		data = Singleton<GameData>.singleton.DinoData.data;
		setting = DinoSetting.setting;

		this.Init();
	}

	void OnEnable()
	{
		UIObejctDeepManager.PushWindow(this.gameObject);
		EventManager.AddListening(EventManager.Events.LanguageEvent, SetLanguage);

		this.storyObject.SetActive(false);
		this.SetPlayer();
		this.SetLanguage();
	}

	void OnDisable()
	{
		EventManager.RemoveListening(EventManager.Events.LanguageEvent, SetLanguage);
	}

	private void SetLanguage()
	{
		this.dinoSetting.text = Xml.GetXmlString(Xml.UIElement.DinoSetting);
		this.skinTitle.text = Xml.GetXmlString(Xml.UIElement.Skin);
		this.motionTitle.text = Xml.GetXmlString(Xml.UIElement.Motion);
		this.storyTitle.text = Xml.GetXmlString(Xml.UIElement.Stroy);

		// Skin and motion names and an open story follow the language too
		this.UpdateView();
		if (this.storyObject.activeSelf)
			this.storyText.text = GetStory();
	}

	// One card per dino, built once like the battle select cards
	private void Init()
	{
		foreach (KeyValuePair<int, DinoSetting.Dino> kvp in setting)
		{
			DinoCard card = Instantiate(cardPrefab, content).GetComponent<DinoCard>();

			card.index = kvp.Value.index;
			card.number = kvp.Key;
			card.function = 0;
			card.newUpdateDino = System.Array.IndexOf(GameConst.NEW_UPDATE_DINO_NUMBERS, kvp.Key) != -1;

			card.management = this;
			card.publicData = publicData;

			card.SetIllust();
			cardList.Add(card);
		}
	}

	// The skin, motion and story handlers act on the player's dino
	private void SetPlayer()
	{
		playerIndex = Singleton<GameData>.singleton.SystemData.playerIndex;

		foreach (KeyValuePair<int, DinoSetting.Dino> kvp in setting)
			if (playerIndex == kvp.Value.index) playerNumber = kvp.Key;
	}

	public void _ManagementCancelButton()
	{
		UIObejctDeepManager.EscapeKeyDown();
	}

	// An unlocked dino becomes the player's, a locked one can be bought
	public void DinoClick(int _index)
	{
		int n = 0;
		foreach (KeyValuePair<int, DinoSetting.Dino> kvp in setting)
			if (_index == kvp.Value.index) n = kvp.Key;

		buttons._ClickSound();

		if (data[n].unlock.dino)
		{
			Singleton<GameData>.singleton.SystemData.playerIndex = _index;
			this.SetPlayer();

			scene01.SetSelectSpine();

			this.storyObject.SetActive(false);
			this.UpdateView();
		}
		else
		{
			buyQuestion.ViewBuyQuestion(0, () =>
			{
				data[n].unlock.dino = true;
				this.Unlocked();
			});
		}
	}

	public void _SkinButton(int _skin)
	{
		DinoData.Dino dino = data[playerNumber];

		// Skins the dino has no art for are never shown
		if (_skin < 0 || _skin >= dino.unlock.skin.Count || setting[playerNumber].useSkin[_skin] == false)
		{
			buttons._CancelSound();
			return;
		}

		buttons._ClickSound();

		if (dino.unlock.skin[_skin])
		{
			dino.currentSkin = _skin;

			// The lobby spine is built again with the new skin
			scene01.SetSelectSpine();
			this.UpdateView();
		}
		else
		{
			buyQuestion.ViewBuyQuestion(2, () =>
			{
				dino.unlock.skin[_skin] = true;
				this.Unlocked();
			});
		}
	}

	public void _MotionButton(int _slot)
	{
		DinoData.Dino dino = data[playerNumber];
		int skin = dino.currentSkin;

		if (UseMotion(playerNumber, skin, _slot) == false)
		{
			buttons._CancelSound();
			return;
		}

		buttons._ClickSound();

		if (dino.unlock.motion[skin][_slot])
		{
			// Numbered as SpineController.AttackMotion, SmashMotion and DefenceMotion play them:
			// three per skin, e.g. skin 2 slot 6 is defence 7 (S2_dash)
			if (_slot < 3)
				dino.currentAttack = _slot + skin * 3;
			else if (_slot < 5)
				dino.currentSmash = _slot - 3 + skin * 3;
			else
				dino.currentDefence = _slot - 5 + skin * 3;

			this.UpdateView();
		}
		else
		{
			buyQuestion.ViewBuyQuestion(3, () =>
			{
				dino.unlock.motion[skin][_slot] = true;
				this.Unlocked();
			});
		}
	}

	public void _StoryButton()
	{
		DinoData.Dino dino = data[playerNumber];

		buttons._ClickSound();

		if (dino.unlock.story)
		{
			// The same button opens and closes the story
			this.storyText.text = GetStory();
			this.storyObject.SetActive(!this.storyObject.activeSelf);
		}
		else
		{
			buyQuestion.ViewBuyQuestion(1, () =>
			{
				dino.unlock.story = true;
				this.Unlocked();
			});
		}
	}

	// After a purchase: the new item shows and the class rank counts it, as after a gacha draw
	private void Unlocked()
	{
		this.UpdateView();
		EventManager.TriggerEvent(EventManager.Events.GpgsClassExpUiUpdate);
	}

	private void UpdateView()
	{
		this.UpdateCard();
		this.UpdateSkin();
		this.UpdateMotion();

		this.dinoNameText.text = Xml.GetXmlString(ref Xml.DinoName, "Dino" + playerNumber);
		this.storyImage.color = data[playerNumber].unlock.story ? unlockColor : lockColor;
	}

	private void UpdateCard()
	{
		foreach (DinoCard card in cardList)
		{
			List<List<int>> count = GetDinoCount(card.number);

			card.collectNum = 0;
			card.collectMaxNum = 0;
			foreach (List<int> kind in count)
			{
				card.collectNum += kind[0];
				card.collectMaxNum += kind[1];
			}

			card.playerSelect = (playerIndex == card.index);
			card.CardUpdate();
		}
	}

	private void UpdateSkin()
	{
		DinoData.Dino dino = data[playerNumber];

		for (int i = 0; i < skinImages.Length; i++)
		{
			skinImages[i].gameObject.SetActive(setting[playerNumber].useSkin[i]);

			if (dino.currentSkin == i) skinImages[i].color = selectColor;
			else skinImages[i].color = dino.unlock.skin[i] ? unlockColor : lockColor;

			skinTexts[i].text = GetSkinName(i);
		}
	}

	private void UpdateMotion()
	{
		DinoData.Dino dino = data[playerNumber];
		int skin = dino.currentSkin;

		for (int i = 0; i < motionImages.Length; i++)
		{
			motionImages[i].gameObject.SetActive(UseMotion(playerNumber, skin, i));

			bool equip;
			if (i < 3) equip = dino.currentAttack == i + skin * 3;
			else if (i < 5) equip = dino.currentSmash == i - 3 + skin * 3;
			else equip = dino.currentDefence == i - 5 + skin * 3;

			if (equip) motionImages[i].color = selectColor;
			else motionImages[i].color = dino.unlock.motion[skin][i] ? unlockColor : lockColor;

			motionTexts[i].text = GetMotionName(i);
		}
	}

	private string GetSkinName(int _skin)
	{
		switch (_skin)
		{
			case 0:
				return Xml.GetXmlString(Xml.UIElement.Skin0);
			case 1:
				return Xml.GetXmlString(ref Xml.DinoSkinName1, "Dino" + playerNumber);
			case 2:
				return Xml.GetXmlString(ref Xml.DinoSkinName2, "Dino" + playerNumber);
			case 3:
				return Xml.GetXmlString(ref Xml.DinoSkinName3, "Dino" + playerNumber);
			default:
				return "-";
		}
	}

	// Slot 4 gives Smash Motion2 and slot 6 Defence Motion2, as the gacha names them
	private string GetMotionName(int _slot)
	{
		string motionName;
		int motionIndex;
		if (_slot < 3)
		{
			motionName = Xml.GetXmlString(Xml.BattleElement.Attack);
			motionIndex = _slot + 1;
		}
		else if (_slot < 5)
		{
			motionName = Xml.GetXmlString(Xml.BattleElement.Smash);
			motionIndex = _slot - 2;
		}
		else
		{
			motionName = Xml.GetXmlString(Xml.BattleElement.Defence);
			motionIndex = _slot - 4;
		}
		return motionName + " " + Xml.GetXmlString(Xml.UIElement.Motion) + motionIndex;
	}

	private string GetStory()
	{
		Xml.DinoStoryElement story = (Xml.DinoStoryElement)System.Enum.Parse(typeof(Xml.DinoStoryElement), "Dino" + playerNumber);
		return Xml.GetXmlString(story);
	}

	// The second smash (N_atk5) exists only on the default skin of a dino that has it
	private static bool UseMotion(int _number, int _skin, int _slot)
	{
		if (_slot < 0 || _slot > 6)
			return false;
		if (_slot == 4)
			return _skin == 0 && DinoSetting.setting[_number].useAtk5;
		return true;
	}

	/// <summary>
	/// One {unlocked, total} list per GameConst.UNLCOK kind, in its order, over every dino.
	/// </summary>
	public static List<List<int>> GetUnlockCount()
	{
		List<List<int>> count = NewCount();

		foreach (KeyValuePair<int, DinoData.Dino> kvp in Singleton<GameData>.singleton.DinoData.data)
		{
			List<List<int>> dino = GetDinoCount(kvp.Key);
			for (int i = 0; i < count.Count; i++)
			{
				count[i][0] += dino[i][0];
				count[i][1] += dino[i][1];
			}
		}

		return count;
	}

	/// <summary>
	/// Counts one dino's items as the gacha sees them: skins the setting uses, and their motion
	/// slots. Only an unlocked dino's items and an unlocked skin's motions count as unlocked,
	/// since the defaults of a locked one (skin 0, three motions) are not the player's yet; all
	/// count toward the total.
	/// </summary>
	private static List<List<int>> GetDinoCount(int _number)
	{
		DinoData.Dino.Unlock unlock = Singleton<GameData>.singleton.DinoData.data[_number].unlock;
		DinoSetting.Dino dinoSet = DinoSetting.setting[_number];
		List<List<int>> count = NewCount();

		AddCount(count, GameConst.UNLCOK.dino, unlock.dino);
		AddCount(count, GameConst.UNLCOK.story, unlock.dino && unlock.story);

		for (int skin = 0; skin < unlock.skin.Count; skin++)
		{
			if (dinoSet.useSkin[skin] == false)
				continue;

			bool skinUnlock = unlock.dino && unlock.skin[skin];
			AddCount(count, GameConst.UNLCOK.skin, skinUnlock);

			for (int motion = 0; motion < unlock.motion[skin].Count; motion++)
			{
				if (UseMotion(_number, skin, motion))
					AddCount(count, GameConst.UNLCOK.motion, skinUnlock && unlock.motion[skin][motion]);
			}
		}

		return count;
	}

	private static List<List<int>> NewCount()
	{
		List<List<int>> count = new List<List<int>>();
		int kinds = System.Enum.GetValues(typeof(GameConst.UNLCOK)).Length;
		for (int i = 0; i < kinds; i++)
			count.Add(new List<int>() { 0, 0 });
		return count;
	}

	private static void AddCount(List<List<int>> _count, GameConst.UNLCOK _kind, bool _unlock)
	{
		if (_unlock) _count[(int)_kind][0]++;
		_count[(int)_kind][1]++;
	}
}
