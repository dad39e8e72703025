using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene at once, without a loading view.
/// </summary>
public sealed class LoadManager : Singleton<LoadManager>
{
	public void JustLoadScene(string _sceneName)
	{
		SceneManager.LoadScene(_sceneName);
	}
}
