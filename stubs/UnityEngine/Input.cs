// Stand-in for the Unity engine's Input: the keys. The host presses a key with PressKey; the key
// is down during the next frame that EngineLoop runs, as a key press reaches the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public static class Input
	{
		static readonly Dictionary<KeyCode, int> s_pressedFrame = new Dictionary<KeyCode, int>();

		/// <summary>Whether the key was pressed in this frame.</summary>
		public static bool GetKeyDown(KeyCode key)
		{
			int frame;
			return s_pressedFrame.TryGetValue(key, out frame) && frame == Time.frameCount;
		}

		/// <summary>The host's part: the key is down during the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			s_pressedFrame[key] = Time.frameCount + 1;
		}

		internal static void Reset()
		{
			s_pressedFrame.Clear();
		}
	}
}
