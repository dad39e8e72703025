/*
 * Drives the main menu scene: on Start it localizes labels and the title image, fades the title
 * out, shows the selected dinosaur's Spine model with its skin, starts the menu music, colors the
 * cheat toggles and starts a per-second timer for the 30-minute video reward. Button handlers open
 * the gacha, management, shop or battle windows, and the cheat methods edit GameData and
 * DataManager flags directly. The reward timer and CheckRewardTime both read
 * SystemData.RewardTime, which Shop sets after a watched ad. Disabling the component stops every
 * coroutine it started.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;
using UnityEngine.UI;

public class Scene01 : MonoBehaviour
{
	public PublicData publicData;
	public ResourceBanner resourceBanner;
	public Buttons buttons;

	[Space]
	public AudioClip bgm;

	/// <summary>
	/// Both dictionaries are filled in Awake and are keyed by the same dino key. SetSelectSpine and
	/// the unlock cheat look up setting and data with one key.
	/// </summary>
	private Dictionary<int, DinoData.Dino> data;
	private Dictionary<int, DinoSetting.Dino> setting;

    #region Scene01 UI Language
    [Header("UI Lnaguage")]
	public Text gacha;
	public Text dinoBattle;
	public Text shop;
	public Text dinoSetting;

	public Image titleImage;

	[Space]
	public Sprite titleEn;
	public Sprite titleJa;
	public Sprite titleKo;
    #endregion

    #region Scene01 Buttons
    [Header("Scene01 Buttons")]
	public GameObject gachaObject;
	public GameObject managementObject;
	public GameObject shopObject;
	public GameObject battleObject;
    
    /// <summary>
    /// Stays false until Start has finished, so _SceneButtonClick ignores clicks that arrive while
    /// the scene is still setting up.
    /// </summary>
    private bool startButton = false;
    #endregion

    #region Scene01 Spine
    [Space]
	public Transform spinePosition;
	private SpineController spine;
    #endregion

    #region Scene01 Cheat Object
    [HideInInspector]
	public RewardStat rewardStat = RewardStat.Wait;

	public enum RewardStat
	{
		[InspectorName("대기중")]
		Wait,
		[InspectorName("성공")]
		CheckSuccess,
		[InspectorName("인터넷 에러")]
		InternetError,
		[InspectorName("타이머 에러")]
		TimerError
	}

	[Space]
	public Image rewardButtotTopImage;
	public Text rewardTimerText;

	[Space]
	public GameObject cheatObejct;
	public Text aiActionCheatButtonText;
	public Text playerDamageCheatButtonText;
	public Text enemyDamageCheatButtonText;
    #endregion

    /// <summary>
    /// Caching in Awake makes the dictionaries ready before Start and before any button handler
    /// uses them.
    /// </summary>
    private void Awake()
	{
		this.data = GameData.singleton.DinoData.data;
		this.setting = DinoSetting.setting;
	}

	private void Start()
    {
		SetLanguage();
		
		TitleFadeOut();
		SetSelectSpine();

		StartBGM();

		SetCheatView();
		StartRewardTimer();

		// Set only after every setup step has run, which opens the scene buttons.
		startButton = true;

        UIObejctDeepManager.SetFunction(true);
    }

	/// <summary>
	/// LanguageEvent re-runs SetLanguage while the scene is enabled; Start also calls it once for
	/// the initial text.
	/// </summary>
	private void OnEnable()
	{
		EventManager.AddListening(EventManager.Events.LanguageEvent, SetLanguage);
	}

	private void OnDisable()
	{
		EventManager.RemoveListening(EventManager.Events.LanguageEvent, SetLanguage);

		// Stops the title fade, the reward timer and any music fade that may be running.
		this.StopAllCoroutines();
	}

	/// <summary>
	/// Korean selects titleKo, and every other language selects titleEn.
	/// </summary>
	private void SetLanguage()
	{
		this.gacha.text = Xml.GetXmlString(Xml.UIElement.DinoGacha);
		this.dinoBattle.text = Xml.GetXmlString(Xml.UIElement.DinoBattle);
		this.shop.text = Xml.GetXmlString(Xml.ResourceElement.Shop);
		this.dinoSetting.text = Xml.GetXmlString(Xml.UIElement.DinoSetting);

		LanguageUtil.SelectByLanguage(
			() =>
			{
				this.titleImage.sprite = titleEn;
			},
			() =>
			{
				this.titleImage.sprite = titleJa;
			},
			() =>
			{
				this.titleImage.sprite = titleKo;
			});

		// Resizes the image to the pixel size of the chosen sprite, since the three title sprites
		// can differ in size.
		this.titleImage.SetNativeSize();
	}
	
	private void TitleFadeOut()
	{
		StartCoroutine(IETitleFadeOut());
	}

	/// <summary>
	/// After a 4-second hold, alpha drops by 0.05 per step, so it reaches 0 after about 20 steps
	/// and the title object is then deactivated.
	/// </summary>
	private IEnumerator IETitleFadeOut()
	{
		float alpha = 1;

		yield return new WaitForSeconds(4);

		while (true)
		{
			alpha -= 0.05f;

			titleImage.color = new Color(1, 1, 1, alpha);

			if (titleImage.color.a <= 0)
			{
				titleImage.gameObject.SetActive(false);
			}

			yield return new WaitForSeconds(Time.deltaTime);
		}
	}

	/// <summary>
	/// Index 0 opens gacha, 1 management, 2 shop and 3 battle; gacha and shop also call
	/// resourceBanner._Move2. Any other index only plays the click sound.
	/// </summary>
	public void _SceneButtonClick(int _window)
	{
		if (this.startButton == false)
		{
			return;
		}

		this.buttons._ClickSound();
		
		switch (_window)
		{
			case 0:
				resourceBanner._Move2();
				this.gachaObject.SetActive(true);
				break;
			case 1:
				this.managementObject.SetActive(true);
				break;
			case 2:
				resourceBanner._Move2();
				this.shopObject.SetActive(true);
				break;
			case 3:
				this.battleObject.SetActive(true);
				break;
		}
    }
    
	private void StartBGM()
	{
		SoundManager.singleton.BGMPlay(this.bgm);
	}

	public void _StopBGM()
	{
		StartCoroutine(IEStopBGM());
	}

	/// <summary>
	/// Lowers the music by 0.06 each frame; starting from 1, the returned value reaches 0 or below
	/// after 17 frames. The music then stops and the volume goes back to 1 for the next track.
	/// </summary>
	private IEnumerator IEStopBGM()
	{
		while (true)
		{
			if (SoundManager.singleton.BGMSumVolume(-0.06f) <= 0)
			{
				SoundManager.singleton.BGMStop();
				SoundManager.singleton.BGMSetVolume(1);
				break;
			}

			yield return null;
		}
	}

	/// <summary>
	/// Finds the setting key whose index matches the player's saved playerIndex, falling back to
	/// key 0 if none matches. It then rebuilds the Spine model under spinePosition and applies that
	/// key's scale and skin.
	/// </summary>
	public void SetSelectSpine()
	{
		int selectDinoIndex = GameData.singleton.SystemData.playerIndex;

		int selectSpineIndex = 0;

		foreach (KeyValuePair<int, DinoSetting.Dino> target in this.setting)
		{
			if (target.Value.index == selectDinoIndex)
			{
				selectSpineIndex = target.Key;
				break;
			}
		}

		// Destroy only takes effect at the end of the frame, so these children can be removed
		// while the loop walks them.
		foreach (Transform child in this.spinePosition)
		{
			Destroy(child.gameObject);
		}

		// The prefab is chosen by playerIndex itself, while the scale and skin use the matched
		// setting key.
		GameObject sp = Instantiate(this.publicData.spineUI[selectDinoIndex], this.spinePosition);
		this.spine = sp.GetComponent<SpineController>();
		// Key 13 is drawn at 0.7 scale; every other key resets the scale to 1, undoing an earlier
		// 0.7.
		if (selectSpineIndex == 13)
		{
			this.spinePosition.localScale = new Vector2(0.7f, 0.7f);
		}
		else
		{
			this.spinePosition.localScale = new Vector2(1f, 1);
		}

		// currentSkin values 0 to 3 map to none and skins 1 to 3; any other value keeps the
		// prefab's default skin.
		switch (this.data[selectSpineIndex].currentSkin)
		{
			case 0:
				this.spine.SetSkin(SpineController.Skin.none);
				break;
			case 1:
				this.spine.SetSkin(SpineController.Skin.skin1);
				break;
			case 2:
				this.spine.SetSkin(SpineController.Skin.skin2);
				break;
			case 3:
				this.spine.SetSkin(SpineController.Skin.skin3);
				break;
		}
	}

	/// <summary>
	/// Starts the cry motion and queues stand after it, unless cry is already playing, so repeated
	/// taps do not restart it.
	/// </summary>
	public void _SpineClick()
	{
		if (this.spine.CompareCurrentMotion(SpineController.motion.N_cry) == false)
		{
			this.spine.SetMotion(SpineController.motion.N_cry);
			this.spine.AddMotion(SpineController.motion.N_stand);
		}
	}

	#region Reward Timer
	public void StartRewardTimer()
	{
		StartCoroutine(IERewardTimer());
	}

	/// <summary>
	/// Refreshes the reward button once a second: gray with a mm:ss countdown while less than 30
	/// minutes have passed since RewardTime, white with the Receive text after that.
	/// </summary>
	private IEnumerator IERewardTimer()
	{
		System.TimeSpan minute30 = new System.TimeSpan(0, 30, 0);

		while (true)
		{
			// A RewardTime at or after the current time is clamped to now, so the gap is never
			// negative and the countdown never goes past 30:00.
			if (System.DateTime.Now <= GameData.singleton.SystemData.RewardTime)
			{
				GameData.singleton.SystemData.RewardTime = System.DateTime.Now;
			}

			System.TimeSpan gap = System.DateTime.Now - GameData.singleton.SystemData.RewardTime;

			if (minute30 > gap)
			{
				this.rewardButtotTopImage.color = Color.gray;

				// For example, a gap of 12 min 30 s leaves 17 min 30 s, shown as "17:30".
				System.TimeSpan time = minute30 - gap;
				this.rewardTimerText.text = string.Format("{0:D2}:{1:D2}", time.Minutes, time.Seconds);
			}
			else
			{
				this.rewardButtotTopImage.color = Color.white;
				this.rewardTimerText.text = Xml.GetXmlString(Xml.ResourceElement.Receive);
			}

			// Realtime waiting keeps the countdown ticking even when Time.timeScale is 0.
			yield return new WaitForSecondsRealtime(1);
		}
	}

	/// <summary>
	/// True once at least 30 minutes have passed since RewardTime. A RewardTime of
	/// DateTime.MinValue, as set by the reset cheat, is always ready.
	/// </summary>
	public bool CheckRewardTime()
	{
		System.TimeSpan minute30 = new System.TimeSpan(0, 30, 0);

		System.TimeSpan gap = System.DateTime.Now - GameData.singleton.SystemData.RewardTime;

		return (gap >= minute30);
	}
	#endregion

	public void _Cheat_SetActive(bool _set)
	{
		this.cheatObejct.SetActive(_set);
	}

	public void _Cheat_DinoCoin()
	{
		// SetResource lets listeners such as the resource banner show the new coin count.
		GameData.singleton.SystemData.DinoCoin += 100;
		EventManager.TriggerEvent(EventManager.Events.SetResource);
	}

	public void _Cheat_RewardTime()
	{
		// Moves RewardTime back 29 min 50 s; if the reward was just taken, the countdown then
		// shows about 00:10.
		GameData.singleton.SystemData.RewardTime = GameData.singleton.SystemData.RewardTime.Add(new TimeSpan(0, -29, -50));
	}

	/// <summary>
	/// Sets every unlock flag on every dino to true, then rewrites the fifth motion of each of the
	/// first four motion lists. This needs each motion list to hold at least four lists of five or
	/// more entries, and needs setting to contain every key in data.
	/// </summary>
	public void _Cheat_Unlock()
	{
		foreach (KeyValuePair<int, DinoData.Dino> kvp in this.data)
		{
			kvp.Value.unlock.dino = true;
			kvp.Value.unlock.story = true;
			for (int i = 0; i < kvp.Value.unlock.skin.Count; i++)
			{
				kvp.Value.unlock.skin[i] = true;
			}

			for (int i = 0; i < kvp.Value.unlock.motion.Count; i++)
			{
				for (int j = 0; j < kvp.Value.unlock.motion[i].Count; j++)
				{
					kvp.Value.unlock.motion[i][j] = true;
				}
			}

			// The fifth motion of list 0 follows the dino's useAtk5 setting, and lists 1 to 3 keep
			// their fifth motion locked.
			kvp.Value.unlock.motion[0][4] = setting[kvp.Key].useAtk5;
			kvp.Value.unlock.motion[1][4] = false;
			kvp.Value.unlock.motion[2][4] = false;
			kvp.Value.unlock.motion[3][4] = false;
		}
	}

	public void _Cheat_UnlockOne()
	{
		this._Cheat_Unlock();
		// Unlocks everything, then locks the second motion of list 0 for dino key 1 again.
		data[1].unlock.motion[0][1] = false;
	}

	public void _Cheat_Reset()
	{
		GameData.singleton.DinoData.Reset();
		GameData.singleton.SystemData.Reset();
		EventManager.TriggerEvent(EventManager.Events.SetResource);
		// Set after the SystemData reset, so the video reward is available right away.
		GameData.singleton.SystemData.RewardTime = DateTime.MinValue;
	}

	public void _Cheat_AIActionView()
	{
		// Each of the three cheats flips its stored flag and recolors the buttons from the saved
		// values.
		bool check = DataManager.GetBool(DataManager.boolData.EnemyActionCheat);
		DataManager.SetBool(DataManager.boolData.EnemyActionCheat, !check);

		this.SetCheatView();
	}
	
	public void _Cheat_PlayerDamage()
	{
		bool check = DataManager.GetBool(DataManager.boolData.PlayerDamageCheat);
		DataManager.SetBool(DataManager.boolData.PlayerDamageCheat, !check);

		this.SetCheatView();
	}

	public void _Cheat_EnemyDamage()
	{
		bool check = DataManager.GetBool(DataManager.boolData.EnemyDamageCheat);
		DataManager.SetBool(DataManager.boolData.EnemyDamageCheat, !check);

		this.SetCheatView();
	}

	/// <summary>
	/// Each cheat label is white when its DataManager flag is on and gray when it is off.
	/// </summary>
	private void SetCheatView()
	{
		bool ai = DataManager.GetBool(DataManager.boolData.EnemyActionCheat);
		if (ai)
		{
			this.aiActionCheatButtonText.color = Color.white;
		}
		else
		{
			this.aiActionCheatButtonText.color = Color.gray;
		}

		bool player = DataManager.GetBool(DataManager.boolData.PlayerDamageCheat);
		if (player)
		{
			this.playerDamageCheatButtonText.color = Color.white;
		}
		else
		{
			this.playerDamageCheatButtonText.color = Color.gray;
		}

		bool enemy = DataManager.GetBool(DataManager.boolData.EnemyDamageCheat);
		if (enemy)
		{
			this.enemyDamageCheatButtonText.color = Color.white;
		}
		else
		{
			this.enemyDamageCheatButtonText.color = Color.gray;
		}
	}
}
