using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stack of open windows behind the back key: each window pushes itself when it opens, and the
/// back key or a cancel button closes the top one.
/// </summary>
public sealed class UIObejctDeepManager : Singleton<UIObejctDeepManager>
{
	private static List<GameObject> windows = new List<GameObject>();
	/// <summary>
	/// False while a draw or a dialog runs, so the back key cannot close the window under it.
	/// </summary>
	private static bool function = true;

	private void Update()
	{
		// Escape is the phone's back key.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			EscapeKeyDown();
		}
	}

	public static void PushWindow(GameObject _window)
	{
		RemoveDestroyed();
		windows.Add(_window);
	}

	/// <summary>
	/// For a window that closes itself.
	/// </summary>
	public static void PopWindow()
	{
		RemoveDestroyed();
		if (windows.Count > 0)
		{
			windows.RemoveAt(windows.Count - 1);
		}
	}

	public static void EscapeKeyDown()
	{
		if (function == false)
		{
			return;
		}

		RemoveDestroyed();
		if (windows.Count > 0)
		{
			// Popped before closing, so the window's OnDisable sees the stack without it.
			GameObject top = windows[windows.Count - 1];
			windows.RemoveAt(windows.Count - 1);
			top.SetActive(false);
		}
	}

	public static void SetFunction(bool _function)
	{
		function = _function;
	}

	/// <summary>
	/// Windows of an unloaded scene are destroyed and compare equal to null.
	/// </summary>
	private static void RemoveDestroyed()
	{
		windows.RemoveAll(window => window == null);
	}
}
