/*
 * Shows or hides this object by platform at startup: with set true, it stays active on Android and
 * iOS and is hidden everywhere else.
 */
using UnityEngine;

public sealed class IsDeviceActive : MonoBehaviour
{
	public bool set = true;

	private void Start()
	{
		if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
		{
			this.gameObject.SetActive(set);
		}
		else
		{
			// Any platform that is not Android or iPhone, the editor included, gets the opposite
			// of set.
			this.gameObject.SetActive(!set);
		}
	}
}
