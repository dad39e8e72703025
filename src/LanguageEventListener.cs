/*
 * Localizes one UI Text from whichever Xml element fields are assigned on it. The Text is cached
 * in Awake, filled in Start and filled again whenever LanguageEvent fires. The listener is
 * registered only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class LanguageEventListener : MonoBehaviour
{
	private Text text;

	public Xml.SystemElement system;
	public Xml.ResourceElement resource;

	public Xml.DinoNameElement dinoName;
	public Xml.DinoStoryElement dinoStroy;
	public Xml.DinoSkinName1Element dinoSkinName1;
	public Xml.DinoSkinName2Element dinoSkinName2;
	public Xml.DinoSkinName3Element dinoSkinName3;

	public Xml.UIElement UI;
	public Xml.BattleElement battle;

	private void Awake()
	{
		this.text = this.GetComponent<Text>();
	}

	private void Start()
	{
		UpdateLanguage();
	}

	private void OnEnable()
	{
		EventManager.AddListening(EventManager.Events.LanguageEvent, UpdateLanguage);
	}

	private void OnDisable()
	{
		EventManager.RemoveListening(EventManager.Events.LanguageEvent, UpdateLanguage);
	}

	/// <summary>
	/// Each of the nine lookups that yields a non-empty string overwrites the text, so if several
	/// do, the last one in this order wins; battle beats UI, which beats dinoSkinName3.
	/// </summary>
	private void UpdateLanguage()
	{
		this.Check(Xml.GetXmlString(this.system));
		this.Check(Xml.GetXmlString(this.resource));

		this.Check(Xml.GetXmlString(this.dinoName));
		this.Check(Xml.GetXmlString(this.dinoStroy));
		this.Check(Xml.GetXmlString(this.dinoSkinName1));
		this.Check(Xml.GetXmlString(this.dinoSkinName2));
		this.Check(Xml.GetXmlString(this.dinoSkinName3));

		this.Check(Xml.GetXmlString(this.UI));
		this.Check(Xml.GetXmlString(this.battle));
	}

	/// <summary>
	/// An empty result leaves the current text alone, so fields whose lookup returns empty do not
	/// blank a string set by an earlier one.
	/// </summary>
	private void Check(string _str)
	{
		if (_str != string.Empty)
		{
			this.text.text = _str;
		}
	}
}
