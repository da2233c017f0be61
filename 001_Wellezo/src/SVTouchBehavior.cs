using UnityEngine;

/// <summary>
/// A board object's answer to a touch. The object's SVTouchDelegate hands each touch to its touch
/// behaviours until one takes it.
/// </summary>
public class SVTouchBehavior : MonoBehaviour
{
	/// <summary>Returns true when the behaviour took the touch.</summary>
	public virtual bool OnTouch(SVGestureEvent gesture)
	{
		return false;
	}
}
