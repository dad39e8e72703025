/*
 * Shows a text notice for waitTime real seconds, then fades it out; notices sent meanwhile wait in
 * a static queue and play in turn on the same object, which is destroyed once the queue is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public sealed class Alert : MonoBehaviour
{
	private const string PATH = "Alert/Alert";
	public static class Command { public const int IAPAlert = 32; }	// the store's notices use the shop's font size
	private static Alert _instance;
	private static Queue<string> strQueue = new Queue<string>();
	/// <summary>
	/// Cleared in OnDestroy and when the queue drains, so the next Execute shows at once rather
	/// than queuing.
	/// </summary>
	private static bool runnig = false;

	[Space]
	public Image[] alertImages;
	public Text alertText;
	[Space]
	[Range(1, 20)]
	public float fadeSpeed = 10;
	[Range(0, 5)]
	public float waitTime = 1;

	public static Alert instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject g = Instantiate(Resources.Load<GameObject>(PATH), GameObject.Find("Canvas").transform);
				_instance = g.GetComponent<Alert>();
			}
			return _instance;
		}
	}

	private void OnDestroy()
	{
		runnig = false;
	}

	public void Execute(string _text, bool _isRunning = false, int _fontSize = 32)
	{
		// _isRunning lets IEFade hand over the next queued text while runnig is still true.
		if (runnig == false || _isRunning == true)
		{
			runnig = true;

			alertText.fontSize = _fontSize;
			alertText.text = _text;
			StartCoroutine(IEFade());
		}
		else
		{
			strQueue.Enqueue(_text);
		}
	}

	IEnumerator IEFade()
	{
		WaitForSecondsRealtime waitFrame = new WaitForSecondsRealtime(0);
		ResetFade();

		yield return new WaitForSecondsRealtime(waitTime);
		float alpha = 1;
		while (true)
		{
			// With fadeSpeed 10, alpha falls 0.1 per step, so the fade ends after about ten steps.
			alpha -= fadeSpeed / 100;
			foreach (Image v in alertImages)
			{
				v.color = new Color(v.color.r, v.color.g, v.color.b, alpha);
			}
			alertText.color = new Color(alertText.color.r, alertText.color.g, alertText.color.b, alpha);
			yield return waitFrame;

			if (alpha <= 0)
			{
				if(strQueue.Count != 0)
				{
					// The queue keeps only text, so queued notices use the default font size of
					// 32.
					Execute(strQueue.Dequeue(), true);
					yield break;
				}
				else
				{
					runnig = false;
					Destroy(gameObject);
					StopAllCoroutines();
				}
			}
		}
	}

	void ResetFade()
	{
		foreach (Image v in alertImages)
		{
			v.color = new Color(v.color.r, v.color.g, v.color.b, 1);
		}
		alertText.color = new Color(alertText.color.r, alertText.color.g, alertText.color.b, 1);
	}
}
