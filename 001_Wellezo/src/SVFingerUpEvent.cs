using UnityEngine;

/// <summary>A finger leaving the screen.</summary>
public class SVFingerUpEvent : SVGestureEvent
{
	public SVFingerUpEvent(Vector2 position) : base(null, GesturePhase.End)
	{
		Position = position;
	}
}
