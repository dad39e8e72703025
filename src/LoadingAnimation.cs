/*
 * Shows a spinner from a prefab under the Canvas and turns loadingImage 2 degrees about z each
 * frame from Play until Stop, which ends the coroutine and hides the object without destroying it.
 */
using System.Collections;
using UnityEngine;

public class LoadingAnimation : MonoBehaviour
{

	private const string PATH = "Loading/Loading";
	private static LoadingAnimation _instance;

	public static LoadingAnimation instance
	{
		get
		{
			if(_instance == null)
			{
				GameObject g = Instantiate(Resources.Load<GameObject>(PATH), GameObject.Find("Canvas").transform);
				_instance = g.GetComponent<LoadingAnimation>();
			}
			return _instance;
		}
	}

	public Transform loadingImage;
	Coroutine loadingAnimation;

	public void Play()
	{
		gameObject.SetActive(true);
		loadingAnimation = StartCoroutine(IELoadingAnimation());
	}

	IEnumerator IELoadingAnimation()
	{
		while (true)
		{
			loadingImage.eulerAngles += new Vector3(0, 0, 2);
			yield return null;
		}
	}

	public void Stop()
	{
		if(loadingAnimation != null)
		{
			StopCoroutine(loadingAnimation);
		}
		// The hidden object is kept, so instance returns it for the next Play.
		gameObject.SetActive(false);
	}
}
