/*
 * Shows a yes/no dialog from a prefab under the Canvas, runs the matching callback on a button
 * press and then destroys itself; the static only flag turns away a second Execute until the
 * current window is destroyed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public sealed class AlertWindow : MonoBehaviour
{
	private const string PATH = "Alert/AlertWindow";
	private static bool only = true;

	public static AlertWindow _instance;
	public Button yesButton;
	public Button noButton;
	public Text content;

	public static AlertWindow instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject g = Instantiate(Resources.Load<GameObject>(PATH), GameObject.Find("Canvas").transform);
				_instance = g.GetComponent<AlertWindow>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Hiding the window, as AlertDisable does, also destroys it, and only is reset through
	/// OnDestroy.
	/// </summary>
	private void OnDisable()
	{
		Destroy(gameObject);
	}

	private void OnDestroy()
	{
		only = true;
	}

	public void Execute(string _text, Action _yesAction, Action _noAction, int _fontSize = 32)
	{
		// A call made while a window is open is dropped, not queued.
		if (only)
		{
			only = false;

			content.fontSize = _fontSize;
			content.text = _text;
			yesButton.onClick.AddListener(() =>
			{
				if (_yesAction != null)
				{
					_yesAction();
				}
				Destroy(gameObject);
			});
			noButton.onClick.AddListener(() =>
			{
				if (_noAction != null)
				{
					_noAction();
				}
				Destroy(gameObject);
			});
		}
	}

	public void AlertDisable()
	{
		if (gameObject != null)
		{
			gameObject.SetActive(false);
		}
	}

}
