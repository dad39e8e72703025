/*
 * Wraps Unity's Debug.Log and Debug.LogError behind one static switch, so that clearing debug
 * silences both everywhere.
 */
using UnityEngine;

public sealed class DebugX
{
	public static bool debug = true;

	public static void Log(string _msg)
	{
		if (debug)
		{
			Debug.Log(_msg);
		}
	}

	public static void LogError(string _msg)
	{
		if (debug)
		{
			Debug.LogError(_msg);
		}
	}
}
