using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Option window: language switch, surrender (battle scene only) and close. It is made from its
/// Resources prefab under the scene's Canvas the first time it is shown, then only toggled.
/// </summary>
public sealed class Option : MonoBehaviour
{
	private static Option instance;

	[Header("UI Lnaguage Text")]
	public Text optionText;
	public Text languageText;
	public Text surrenderText;

	[Space]
	public GameObject surrenderObject;

	public static void _OptionActive(bool _active)
	{
		if (_active)
		{
			// The window goes with the Canvas on a scene load, so the next scene makes a new one.
			if (instance == null)
			{
				GameObject g = Instantiate(Resources.Load<GameObject>(GameConst.PATH_UI_OPTION), GameObject.Find("Canvas").transform);
				instance = g.GetComponent<Option>();
			}
			instance.gameObject.SetActive(true);
		}
		else if (instance != null)
		{
			instance.gameObject.SetActive(false);
		}
	}

	private void OnEnable()
	{
		EventManager.AddListening(EventManager.Events.LanguageEvent, SetLanguage);

		SetLanguage();
		// Surrender only means something in a battle.
		this.surrenderObject.SetActive(SceneManager.GetActiveScene().name == GameConst.SCENE02);

		UIObejctDeepManager.PushWindow(this.gameObject);
	}

	private void OnDisable()
	{
		EventManager.RemoveListening(EventManager.Events.LanguageEvent, SetLanguage);
	}

	private void SetLanguage()
	{
		this.optionText.text = Xml.GetXmlString(Xml.UIElement.Option);
		// UIElement.Language is the name of the language in use, so the button shows the current one.
		this.languageText.text = Xml.GetXmlString(Xml.UIElement.Language);
		this.surrenderText.text = Xml.GetXmlString(Xml.BattleElement.Surrender);
	}

	public void _LanguageButton()
	{
		// English and Korean take turns. Any other device language reads the English strings, so it
		// counts as English here and switches to Korean.
		if (LanguageUtil.Language == SystemLanguage.Korean)
		{
			LanguageUtil.Language = SystemLanguage.English;
		}
		else
		{
			LanguageUtil.Language = SystemLanguage.Korean;
		}

		EventManager.TriggerEvent(EventManager.Events.LanguageEvent);
	}

	public void _SurrenderButton()
	{
		// Scene02 hides this window and opens its confirmation.
		EventManager.TriggerEvent(EventManager.Events.SurrenderButtonClick);
	}

	public void _CloseButton()
	{
		UIObejctDeepManager.EscapeKeyDown();
	}
}
