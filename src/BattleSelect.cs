/*
 * Drives the battle-select window: one card per dino setting entry is created once and shown
 * sixteen per page, and clicking an unlocked card other than the player's own makes it the enemy,
 * saves its index to SystemData and redraws the enemy Spine on the right. Each time the window
 * opens, OnEnable maps the saved player and enemy indices to setting keys, rebuilds both Spine
 * previews and refreshes the cards. Starting a battle stores the choice in static fields and loads
 * the next scene once; a random battle first draws an unlocked enemy, a usable skin and one
 * attack, smash and defence move.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using System.Collections.Generic;

public class BattleSelect : MonoBehaviour
{
	/// <summary>
	/// Static, so the next scene can read it without a reference to this object; NextScene sets it,
	/// and when true the random* fields below were filled just before.
	/// </summary>
	public static bool randomBattle = false;

	/// <summary>
	/// Filled by SetEnemyMotionAndSkin: the dino's setting index and key, a skin number, and
	/// attack, smash and defence move numbers built as skin * 3 + slot, which match the cases of
	/// SpineController.AttackMotion, SmashMotion and DefenceMotion.
	/// </summary>
	public static int randomEnemyDinoIndex;
	public static int randomEnemyDinoNumber;
	public static int randomEnemySkin;
	public static int randomEnemyAttack;
	public static int randomEnemySmash;
	public static int randomEnemyDefence;

	public PublicData publicData;				// 퍼블릭 스크립트 참조
	public Scene01 scene01;						// 씬01 스크립트 참조
	public Buttons buttons;						// 버튼 스크립트 참조

	// 오브젝트 참조
	[Space(20)]
	public Transform content;
	[Space(20)]
	public GameObject cardPrefab;				// 카드 오브젝트

	[Space(20)]
	public Transform playerSpinePostion;		// 왼쪽에 떨어질 스파인 위치
	public Transform enemySpinePostion;			// 오른쪽에 떨어질 스파인 위치

	/// <summary>
	/// Both lists are filled once in Init in setting's enumeration order; cards are later addressed
	/// by position in cardList, and viewCardIndexList is sliced into pages by SetPageView.
	/// </summary>
	List<DinoCard> cardList = new List<DinoCard>();
	List<int> viewCardIndexList = new List<int>();

	private Dictionary<int, DinoData.Dino> data;        // 다이노 데이터 참조
	private Dictionary<int, DinoSetting.Dino> setting;  // 다이노 세팅 참조

	private SpineController[] Spine = new SpineController[2];   // 스파인

	private int playerIndex;                            // 플레이어 세이브 데이터 다이노 인덱스
	private int playerNumber;                           // 플레이어 세팅 참조를 위한 다이노 In.Xml 넘버
	private int enemyIndex;                             // 에너미 세이브 데이터 다이노 인덱스
	private int enemyNumber;                            // 에너미 세팅 참조를 위한 다이노 In.Xml 넘버

	// 메뉴 값
	[Header("UI Lnaguage")]
	public Text ChooseDino;
	public Text battleStart;
	public Text randomBattleStart;

	// 페이지 뷰 변수
	const int PAGE_MAX_COUNT = 16;
	int pageIndex = 0;

	[Space(20)]
	public Sprite[] pageButtonSprites;
	public Image[] pageButtonImages;

	// 씬 비동기로 만들어놔서 update 중복체크
	bool one = true;

	/// <summary>
	/// Awake runs before the first OnEnable, so the tables and the cards exist by then; data and
	/// setting must be assigned before Init, which enumerates setting.
	/// </summary>
	void Awake()
	{
		data = Singleton<GameData>.singleton.DinoData.data;
		setting = DinoSetting.setting;

		this.Init();
	}

	void OnEnable()
	{
		UIObejctDeepManager.PushWindow(this.gameObject);
		this.SetLanguageText();

		playerIndex = Singleton<GameData>.singleton.SystemData.playerIndex;
		enemyIndex = Singleton<GameData>.singleton.SystemData.enemyIndex;

		// Finds the setting key for each saved index; because of the else-if, when both indices
		// are equal only playerNumber is set, and with no match the previous number stays.
		foreach (KeyValuePair<int, DinoSetting.Dino> kvp in setting)
		{
			if (playerIndex == kvp.Value.index) playerNumber = kvp.Key;
			else if (enemyIndex == kvp.Value.index) enemyNumber = kvp.Key;
		}

		// Re-applies the saved enemy without sound, which re-highlights its card and spawns the
		// enemy preview; if that dino is locked or is the player's own, nothing changes here.
		this.DinoClick(enemyIndex, false);

		this.UpdateCard();
		this.SetPlayerDinoSpine();
	}

	private void SetLanguageText()
	{
		this.ChooseDino.text = Xml.GetXmlString(Xml.UIElement.ChooseDino);
		this.battleStart.text = Xml.GetXmlString(Xml.UIElement.BattleStart);
		this.randomBattleStart.text = Xml.GetXmlString(Xml.UIElement.RandomBattleStart);
	}

	// 다이노 카드 뷰 초기화
	private void Init()
	{
		// 처음 다이노 카드 뷰 생성
		foreach (KeyValuePair<int, DinoSetting.Dino> kvp in setting)
		{
			DinoCard card = Instantiate(cardPrefab, content).GetComponent<DinoCard>();

			card.index = kvp.Value.index;
			card.number = kvp.Key;
			card.function = 1;

			card.battleSelect = this;
			card.publicData = publicData;

			card.SetIllust();
			cardList.Add(card);

			viewCardIndexList.Add(kvp.Value.index);
		}

		this.SetPageView();
		this.SetPageButtonImage();
	}

	// 베틀 선택 창 닫기
	public void _BattleSelectCancelButton()
	{
		UIObejctDeepManager.EscapeKeyDown();
	}

	// 다이노 클릭
	public void DinoClick(int _selectEnemyindex, bool _sound = true)
	{
		// 플레이어 인덱스와 다른 에너미 인덱스인지 확인
		if (playerIndex != _selectEnemyindex)
		{
			// Finds the setting key for the clicked index; if none matches, n stays 0 and key 0's
			// unlock flag decides.
			int n = 0;
			foreach (KeyValuePair<int, DinoSetting.Dino> kvp in setting)
				if (_selectEnemyindex == kvp.Value.index) n = kvp.Key;

			// 다이노 해금 여부 확인
			if (data[n].unlock.dino)
			{
				if (_sound)
					buttons._ClickSound();

				// The old enemy card is unhighlighted before enemyIndex is overwritten, since
				// afterwards its index is gone; saving to SystemData lets OnEnable restore the
				// choice next time.
				SelectUpdateCard(enemyIndex, false);

				enemyIndex = _selectEnemyindex;
				enemyNumber = n;
				Singleton<GameData>.singleton.SystemData.enemyIndex = _selectEnemyindex;

				SetEnemyDinoSpine();

				SelectUpdateCard(enemyIndex, true);
			}
			else if (_sound)
			{
				buttons._CancelSound();
			}
		}
		else if (_sound)
		{
			buttons._CancelSound();
		}
	}

	// 왼쪽에 스파인을 배치한다
	private void SetPlayerDinoSpine()
	{
		// 스파인 삭제
		foreach (Transform child in playerSpinePostion)
			Destroy(child.gameObject);

		// 스파인 추가 및 세팅
		if (playerNumber == 13) playerSpinePostion.localScale = new Vector2(0.25f, 0.25f);
		else playerSpinePostion.localScale = new Vector2(0.4f, 0.4f);

		// The prefab is picked by save index while scale and skin use the setting key; SetSkin
		// must follow so Spine[0] points at the new instance.
		this.Spine[0] = Instantiate(publicData.spineUI[playerIndex], playerSpinePostion).GetComponent<SpineController>();

		this.SetSkin(true);
	}

	// 오른쪽에 스파인을 배치한다
	private void SetEnemyDinoSpine()
	{
		foreach (Transform child in enemySpinePostion)
			Destroy(child.gameObject);

		// The negative x scale mirrors the enemy preview so it faces the player, at the same size
		// as the player side.
		if (enemyNumber == 13) enemySpinePostion.localScale = new Vector2(-0.25f, 0.25f);
		else enemySpinePostion.localScale = new Vector2(-0.4f, 0.4f);

		if (playerIndex != enemyIndex)
		{
			this.Spine[1] = Instantiate(publicData.spineUI[enemyIndex], enemySpinePostion).GetComponent<SpineController>();

			this.SetSkin(false);
		}
	}

	// 스킨을 설정한다
	private void SetSkin(bool _player)
	{
		int i = _player ? 0 : 1;    // 0 == player, 1 == enemy

		// Saved skin values outside 0 to 3 match no case and leave the preview's current skin
		// unchanged.
		switch (_player ? data[playerNumber].currentSkin : data[enemyNumber].currentSkin)
		{
			case 0:
				this.Spine[i].SetSkin(SpineController.Skin.none);
				break;
			case 1:
				this.Spine[i].SetSkin(SpineController.Skin.skin1);
				break;
			case 2:
				this.Spine[i].SetSkin(SpineController.Skin.skin2);
				break;
			case 3:
				this.Spine[i].SetSkin(SpineController.Skin.skin3);
				break;
		}
	}

	// 카드 뷰 업데이트
	private void UpdateCard()
	{
		// 다이노 세이브 데이터 돌면서 카드 수량만큼 갱신
		for (int i = 0; i < data.Count; i++)
		{
			// Card i is flagged when i equals a saved index; cardList must hold at least
			// data.Count cards.
			cardList[i].playerSelect = playerIndex == i;
			cardList[i].enemySelect = enemyIndex == i;
			cardList[i].CardUpdate();
		}
	}

	// 클릭된 카드만 업데이트
	private void SelectUpdateCard(int _index, bool _select)
	{
		cardList[_index].enemySelect = _select;
		cardList[_index].CardUpdate();
	}

	// 배틀 스타트 하기
	public void _BattleStart()
	{
		if (playerIndex != enemyIndex)
		{
			buttons._ClickSound();
			this.NextScene(false);
		}
		else
		{
			buttons._CancelSound();
		}
	}

	// 랜덤 배틀 스타트 하기
	public void _RandomBattleStart()
	{
		buttons._ClickSound();

		this.SetEnemyMotionAndSkin();
		this.NextScene(true);
	}

	private void NextScene(bool _randomBattle)
	{
		// Guards against repeated presses during the asynchronous load: after one flips, later
		// calls on this instance do nothing.
		if (one)
		{
			randomBattle = _randomBattle;

			one = !one;

			LoadingScene.Execute("Scene02", 2);
			scene01._StopBGM();
		}
	}

	// 랜덤 모션 및 스킨 설정
	private void SetEnemyMotionAndSkin()
	{
		List<int> randomEnemyDinoNumberList = new List<int>();
		List<int> randomEnemyAttackList = new List<int>();
		List<int> randomEnemySmashList = new List<int>();
		List<int> randomEnemyDefenceList = new List<int>();
		List<int> randomEnemySkinList = new List<int>();

		// 공룡 선택
		foreach (KeyValuePair<int, DinoData.Dino> kvp in data)
		{
			// Candidates are unlocked dinos whose index differs from the player's; every data key
			// must also exist in setting.
			if (kvp.Value.unlock.dino && setting[kvp.Key].index != playerIndex)
				randomEnemyDinoNumberList.Add(kvp.Key);
		}

		// Random.Range with int bounds excludes the maximum, so the pick is a valid position; the
		// chosen key goes to both dinoRandom and randomEnemyDinoNumber.
		int dinoRandom = randomEnemyDinoNumber = randomEnemyDinoNumberList[(Random.Range(0, randomEnemyDinoNumberList.Count))];
		int skinRandom;
		randomEnemyDinoIndex = setting[dinoRandom].index;

		// 스킨 선택
		for (int j = 0; j < setting[dinoRandom].useSkin.Count; j++)
			if (data[dinoRandom].unlock.skin[j] && setting[dinoRandom].useSkin[j])
				randomEnemySkinList.Add(j);

		// Usable skins are those both unlocked in the save and enabled in settings. For each,
		// every unlocked motion slot i becomes a move number: slots 0 to 2 attacks, 3 and 4
		// smashes, 5 and up defences, each offset by skin * 3.
		for (int k = 0; k < randomEnemySkinList.Count; k++) {
			skinRandom = randomEnemySkinList[k];
			for (int i = 0; i < data[dinoRandom].unlock.motion[skinRandom].Count; i++) {
				// E.g. skin 1, slot 1 gives attack 1 + 3 = 4, played as S1_atk2; skin 2, slot 6
				// gives defence 6 - 5 + 6 = 7, played as S2_dash.
				if (data[dinoRandom].unlock.motion[skinRandom][i]) {
					// 공격
					if (i < 3)
						randomEnemyAttackList.Add(i + skinRandom * 3);

					// 스매쉬
					else if (i < 5)
					{
						// Slot 4 counts only on the base skin with useAtk5 set: skin 0, slot 4
						// gives smash 1, played as N_atk5, while skin 1, slot 3 gives 3, played as
						// S1_atk4.
						if (i == 4)
						{
							if (skinRandom == 0 && setting[dinoRandom].useAtk5)
								randomEnemySmashList.Add(i - 3 + skinRandom * 3);
						}
						else
							randomEnemySmashList.Add(i - 3 + skinRandom * 3);
					}

					// 방어
					else
						randomEnemyDefenceList.Add(i - 5 + skinRandom * 3);
				}
			}
		}

		// Each move and the skin are drawn independently, so the moves need not belong to
		// randomEnemySkin.
		randomEnemyAttack = randomEnemyAttackList[Random.Range(0, randomEnemyAttackList.Count)];
		randomEnemySmash = randomEnemySmashList[Random.Range(0, randomEnemySmashList.Count)];
		randomEnemyDefence = randomEnemyDefenceList[Random.Range(0, randomEnemyDefenceList.Count)];
		randomEnemySkin = randomEnemySkinList[Random.Range(0, randomEnemySkinList.Count)];
	}

	// 페이지 버튼을 누르면 생성된 다이노 카드 뷰에서 원하는 페이지를 생성한다
	public void _PageButton()
	{
		// The page is the clicked button's position among its siblings, so button order under
		// their parent must match page order.
		pageIndex = EventSystem.current.currentSelectedGameObject.transform.GetSiblingIndex();

		this.SetPageView();
		this.SetPageButtonImage();
	}

	// 페이지 뷰 이미지 셋팅
	private void SetPageView()
	{
		// E.g. page 1 covers positions 16 to 31; positions at or beyond viewCount are skipped, so
		// the last page may be partly filled.
		int viewStartIndex = pageIndex * PAGE_MAX_COUNT;
		int viewEndIndex = (pageIndex + 1) * PAGE_MAX_COUNT;

		int viewCount = viewCardIndexList.Count;

		// 카드 모두 비활성화
		for (int i = 0; i < data.Count; i++)
			cardList[i].gameObject.SetActive(false);

		for (int i = viewStartIndex; i < viewEndIndex; i++)
		{
			if (i < viewCount)
			{
				int cardIndex = viewCardIndexList[i];

				cardList[cardIndex].gameObject.SetActive(true);
			}
		}
	}

	// 페이지 버튼 이미지 셋팅
	private void SetPageButtonImage()
	{
		// E.g. 20 cards give ceil(20 / 16) = 2 pages, so buttons 0 and 1 show and 2 and 3 hide;
		// pageButtonImages needs at least four entries.
		int pageMaxCount = Mathf.CeilToInt(viewCardIndexList.Count / (float)PAGE_MAX_COUNT);

		for (int page = 0; page < 4; page++)
		{
			if (page < pageMaxCount)
			{
				pageButtonImages[page].gameObject.SetActive(true);
				pageButtonImages[page].sprite = (pageIndex == page ? pageButtonSprites[0] : pageButtonSprites[1]);
			}

			else
			{
				pageButtonImages[page].gameObject.SetActive(false);
			}
		}
	}

	private string GetDinoName(bool _player)
	{
		int n = _player ? playerNumber : enemyNumber;

		// The key is "Dino" plus the setting key, e.g. Dino5 for key 5.
		return Xml.GetXmlString(ref Xml.DinoName, "Dino" + n);
	}

	private string GetSkinName(bool _player)
	{
		int n = _player ? playerNumber : enemyNumber;
		int skin = data[n].currentSkin;

		// Skin 0 uses a shared UI string, 1 to 3 use per-dino tables keyed like GetDinoName, and
		// any other value returns "-".
		switch (skin)
		{
			case 0:
				return Xml.GetXmlString(Xml.UIElement.Skin0);
			case 1:
				return Xml.GetXmlString(ref Xml.DinoSkinName1, "Dino" + n);
			case 2:
				return Xml.GetXmlString(ref Xml.DinoSkinName2, "Dino" + n);
			case 3:
				return Xml.GetXmlString(ref Xml.DinoSkinName3, "Dino" + n);
			default:
				return "-";
		}
	}
}
