/*
 * Writes a fixed version label into versionText when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scene00 : MonoBehaviour
{
	public Text versionText;

	private void Start()
	{
		this.Init();
	}

	private void Init()
	{
		this.versionText.text = "v 1.0.0";
	}
}
