// Stand-in for Unity's engine (UnityEngine.Input): key presses the host makes, seen by GetKeyDown for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
	}

	public static class Input
	{
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();

		/// <summary>Host API, not Unity's: GetKeyDown(key) is true during the next Frame() only.</summary>
		public static void PressKey(KeyCode key)
		{
			pressed.Add(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		internal static void BeginFrame()
		{
			down = pressed;
			pressed = new HashSet<KeyCode>();
		}

		internal static void EndFrame()
		{
			down.Clear();
		}
	}
}
