using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NetworkLoadingManager : MonoBehaviour
{

	Coroutine loading;
	Coroutine timeOut;
	Action<bool> action;

	public void NetworkLoading(Action<bool> _action)
	{
		// Overwritten on each call, so an overlapping check reports to the newest callback only.
		action = _action;
		LoadingAnimation.instance.Play();
		timeOut = StartCoroutine(IELoadingTimeOut());
		loading = StartCoroutine(NetworkUtil.CheckInternetConnection((bool check) => 
		{
			action(check);
			StopCoroutine(timeOut);
			LoadingAnimation.instance.Stop();
		}, 5f));
	}

	/// <summary>
	/// Reports failure after 5 seconds and stops the check, so it answers once, then waits one
	/// second before stopping the spinner.
	/// </summary>
	IEnumerator IELoadingTimeOut()
	{
		yield return new WaitForSecondsRealtime(5);
		action(false);
		StopCoroutine(loading);
		yield return new WaitForSecondsRealtime(1);
		LoadingAnimation.instance.Stop();
	}
}
