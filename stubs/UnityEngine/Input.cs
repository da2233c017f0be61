// Stand-in for the Unity engine's Input: the keys and the touches on the screen. The host presses a
// key with PressKey; the key is down during the next frame that EngineLoop runs, as a key press
// reaches the engine. The host (a test or the example) sets the touches of this frame with
// SetTouches as a touch screen would report them; mousePosition is where the first touch is, or was
// last.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly Dictionary<KeyCode, int> s_pressedFrame = new Dictionary<KeyCode, int>();
		static Touch[] s_touches = new Touch[0];

		public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }
		public static int touchCount { get { return s_touches.Length; } }
		public static Vector3 mousePosition { get; private set; }

		public static Touch GetTouch(int index) { return s_touches[index]; }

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

		/// <summary>The host's part: the touches the screen reports from now on.</summary>
		public static void SetTouches(params Touch[] touches)
		{
			s_touches = touches ?? new Touch[0];
			if (s_touches.Length > 0) mousePosition = s_touches[0].position;
		}

		internal static void Reset()
		{
			s_pressedFrame.Clear();
		}
	}
}
