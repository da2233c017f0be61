using UnityEngine;

/// <summary>A finger going down on the screen.</summary>
public class SVFingerDownEvent : SVGestureEvent
{
	public SVFingerDownEvent(Vector2 position) : base(null, GesturePhase.Begin)
	{
		Position = position;
	}
}
