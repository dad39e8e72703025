/*
 * Puts a language-specific sprite on this object's Image at Start and sizes the Image to that
 * sprite. Korean shows ko and every other language shows en.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class SelectImage : MonoBehaviour
{
	[Header("English Image")]
	public Sprite en;
	[Header("Japanese Image")]
	public Sprite ja;
	[Header("Korean Image")]
	public Sprite ko;

	private Image image;

	/// <summary>
	/// Caches the Image in Awake so it is ready before Start.
	/// </summary>
	private void Awake()
	{
		if (this.image == null)
		{
			this.image = this.GetComponent<Image>();
		}
	}

	private void Start()
	{
		LanguageUtil.SelectByLanguage(
			() =>
			{
				this.image.sprite = en;
			},
			() =>
			{
				this.image.sprite = ja;
			},
			() =>
			{
				this.image.sprite = ko;
			});

		// Resizes the Image to the chosen sprite's pixel size.
		this.image.SetNativeSize();
	}
}
