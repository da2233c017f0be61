/// <summary>A tap: a finger down and up in one place.</summary>
public class SVTapEvent : SVGestureEvent
{
	public SVTapEvent(TapGesture gesture = null) : base(gesture, GesturePhase.Instant)
	{
	}
}
