/*
 * Fills this object's Text once in Awake with the string for the current language and can also set
 * that language's font size. Korean uses the ko fields and every other language uses the en
 * fields. It does not listen for LanguageEvent, so a later change of language does not update it.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class SelectText : MonoBehaviour
{
	[Header("English Text")]
	[SerializeField]
	private int _EnFontSize;

	[SerializeField]
	[TextArea(3, 5)]
	private string en;

	[Header("Japanese Text")]
	[SerializeField]
	private int _JaFontSize;

	[SerializeField]
	[TextArea(3, 5)]
	private string ja;

	[Header("Korean Text")]
	[SerializeField]
	private int _KrFontSize;

	[SerializeField]
	[TextArea(3, 5)]
	private string ko;

	private Text text;

	private void Awake()
	{
		if (this.text == null)
		{
			this.text = this.GetComponent<Text>();
		}

		LanguageUtil.SelectByLanguage(
			() =>
			{
				// A font size of 0 means "keep the size set on the Text component"; only a
				// non-zero value overrides it.
				if (_EnFontSize != 0)
				{
					this.text.fontSize = _EnFontSize;
				}
				this.text.text = en;
			},
			() =>
			{
				if (_JaFontSize != 0)
				{
					this.text.fontSize = _JaFontSize;
				}
				this.text.text = ja;
			},
			() =>
			{
				if (_KrFontSize != 0)
				{
					this.text.fontSize = _KrFontSize;
				}
				this.text.text = ko;
			});
	}
}
