using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A loading view that outlives the old scene, loads the next one asynchronously and then removes
/// itself. It sits on the Resources prefabs Loading/LoadingScene1 and Loading/LoadingScene2.
/// </summary>
public class LoadingScene : MonoBehaviour
{
	private const string PATH = "Loading/LoadingScene";
	/// <summary>
	/// Keeps the old scene a second first, so a BGM fade started along with the load ends before it goes.
	/// </summary>
	private const float MIN_WAIT = 1f;

	/// <summary>
	/// _type picks the loading view: 1 or 2.
	/// </summary>
	public static void Execute(string _sceneName, int _type)
	{
		GameObject g = Instantiate(Resources.Load<GameObject>(PATH + _type));
		DontDestroyOnLoad(g);
		LoadingScene loading = g.GetComponent<LoadingScene>();
		loading.StartCoroutine(loading.IELoadScene(_sceneName));
	}

	/// <summary>
	/// Waits in unscaled time, because the result window calls this while Time.timeScale is 0.
	/// </summary>
	IEnumerator IELoadScene(string _sceneName)
	{
		yield return new WaitForSecondsRealtime(MIN_WAIT);

		AsyncOperation operation = SceneManager.LoadSceneAsync(_sceneName);
		while (operation.isDone == false)
		{
			yield return null;
		}

		Destroy(gameObject);
	}
}
