using System;
using System.Collections;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using UnityEngine;

public static class NetworkUtil
{
	/// <summary>
	/// Reports, from a later frame, whether the device has a network connection, or false once
	/// _timeOut seconds of unscaled time have passed. The check runs on a worker thread; it contacts
	/// no address.
	/// </summary>
	public static IEnumerator CheckInternetConnection(Action<bool> _action, float _timeOut)
	{
		Task<bool> check = Task.Run(() => NetworkInterface.GetIsNetworkAvailable());
		float startTime = Time.realtimeSinceStartup;

		// Each frame lends the check at most one frame step of real time, so frames that run faster
		// than real time cannot time it out before it had its time.
		do
		{
			yield return null;
			if (Time.realtimeSinceStartup - startTime >= _timeOut)
			{
				_action(false);
				yield break;
			}
		}
		while (Task.WaitAny(new Task[] { check }, (int)(Time.unscaledDeltaTime * 1000)) == -1);

		// A check that threw counts as no connection.
		_action(check.Status == TaskStatus.RanToCompletion && check.Result);
	}
}
