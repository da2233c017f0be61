using UnityEngine;

/// <summary>
/// A touch on the board as the touch manager hands it on: the gesture it comes from (if any), its
/// phase, where it is on the screen and the board object under it.
/// </summary>
public class SVGestureEvent
{
	public SVGestureEvent(Gesture gesture, GesturePhase phase)
	{
		Gesture = gesture;
		Phase = phase;
		if (gesture != null)
		{
			Position = gesture.Position;
		}
	}

	public Gesture Gesture { get; private set; }

	public GesturePhase Phase { get; private set; }

	/// <summary>Where the touch is, in screen pixels.</summary>
	public Vector2 Position { get; set; }

	/// <summary>The object under the touch, if any: a UI object when the touch is on the UI, else a board object.</summary>
	public GameObject Selection { get; set; }
}
