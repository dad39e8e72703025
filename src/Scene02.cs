/*
 * Runs the battle scene's UI shell: it localizes the labels and both info panels, plays the battle
 * music, shows the AI-action cheat panel only when that DataManager flag is on and handles the
 * surrender dialog. The SurrenderButtonClick event pauses the game and opens the dialog; cancel
 * resumes the game, and OK marks a give-up and opens the result window.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Scene02 : MonoBehaviour
{
	public Buttons buttons;
	public ResultWindow resultWindow;

    #region Scene02 UI Language Text
    [Header("UI Lnaguage Text")]
	public Text play;
	public Text guide;
	public InfoContainer playerInfoContainer;
	public InfoContainer enemyInfoContainer;

	public GameObject surrenderObject;
	public Text surrenderText;
    #endregion

    #region Scene02_01 BGM
    [Header("BGM")]
	public AudioClip bgm;
    #endregion

    #region Scene02 Cheat
    [Header("Cheat")]
	public GameObject cheatObject;
	public Text cheatText;
    #endregion

    private void Start()
    {
		SetLanguage();

		StartBGM();

		// The cheat panel is shown only when the EnemyActionCheat flag was turned on in the menu
		// scene.
		this.cheatObject.SetActive(DataManager.GetBool(DataManager.boolData.EnemyActionCheat));

		UIObejctDeepManager.SetFunction(true);
    }

	private void OnEnable()
	{
		EventManager.AddListening(EventManager.Events.LanguageEvent, SetLanguage);
		EventManager.AddListening(EventManager.Events.SurrenderButtonClick, SurrenderButtonClick);
	}

	private void OnDisable()
	{
		EventManager.RemoveListening(EventManager.Events.LanguageEvent, SetLanguage);
		EventManager.RemoveListening(EventManager.Events.SurrenderButtonClick, SurrenderButtonClick);
	}

	private void SetLanguage()
	{
		this.play.text = Xml.GetXmlString(Xml.UIElement.Battle) + "!";
		this.guide.text = Xml.GetXmlString(Xml.UIElement.AttackGuide);

		this.playerInfoContainer.SetText(true);
		// true fills the player's panel and false fills the enemy's.
		this.enemyInfoContainer.SetText(false);
	}

	/// <summary>
	/// Closes any open option window, found by its instantiated name, and freezes game time until
	/// the dialog is answered.
	/// </summary>
	private void SurrenderButtonClick()
	{
		UIObejctDeepManager.SetFunction(false);

		this.surrenderText.text = Xml.GetXmlString(Xml.BattleElement.SurrenderBattle);
		this.surrenderObject.SetActive(true);

		GameObject option = GameObject.Find("Option(Clone)");
		if (option != null)
		{
			option.SetActive(false);
		}
		
		// timeScale 0 stops scaled time, so gameplay that depends on it halts while the dialog is
		// up.
		Time.timeScale = 0;
	}
	
	public void _SurrenderCancelButtonClick()
	{
		UIObejctDeepManager.SetFunction(true);

		this.surrenderObject.SetActive(false);
		this.buttons._CancelSound();

		// Puts game time back to normal speed, undoing the pause set by SurrenderButtonClick.
		Time.timeScale = 1;
	}

	public void _SurrenderOkButton()
	{
		this.surrenderObject.SetActive(false);
		// Sets the static give-up flag before the result window opens, passing false.
		ResultWindow.isGiveUp = true;

		this.resultWindow._ViewGameResultWindow(false);
		this.buttons._ClickSound();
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
	/// Fades the music by 0.06 per frame until the returned volume reaches 0, then stops it and
	/// resets the volume to 1.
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
	/// Shows the enemy's chosen action, actionNum[1] on this object's Scene02GameData: 0 shows "A",
	/// 1 "S", 2 "D", and any other value clears the text.
	/// </summary>
	public void _AIActionCheat()
	{
		int action = this.GetComponent<Scene02GameData>().actionNum[1];
		string view = string.Empty;
		switch (action)
		{
			case 0:
				view = "A";
				break;
			case 1:
				view = "S";
				break;
			case 2:
				view = "D";
				break;
		}

		this.cheatText.text = view;
	}
}
