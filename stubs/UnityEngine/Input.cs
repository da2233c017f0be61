// Stand-in for the Unity engine's Input: the touches on the screen this frame, which the host (a test
// or the example) sets with SetTouches as a touch screen would report them. mousePosition is where
// the first touch is, or was last.
namespace UnityEngine
{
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
		static Touch[] s_touches = new Touch[0];

		public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }
		public static int touchCount { get { return s_touches.Length; } }
		public static Vector3 mousePosition { get; private set; }

		public static Touch GetTouch(int index) { return s_touches[index]; }

		/// <summary>The host's part: the touches the screen reports from now on.</summary>
		public static void SetTouches(params Touch[] touches)
		{
			s_touches = touches ?? new Touch[0];
			if (s_touches.Length > 0) mousePosition = s_touches[0].position;
		}
	}
}
