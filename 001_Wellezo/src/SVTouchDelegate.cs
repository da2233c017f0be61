using UnityEngine;

/// <summary>
/// The touch receiver of a board entity: hands a touch to the entity's touch behaviours (on it and
/// its children) in order, until one takes it.
/// </summary>
public class SVTouchDelegate : MonoBehaviour
{
	public bool OnTouch(SVGestureEvent gesture)
	{
		foreach (SVTouchBehavior behavior in GetComponentsInChildren<SVTouchBehavior>())
		{
			if (behavior.enabled && behavior.OnTouch(gesture))
			{
				return true;
			}
		}
		return false;
	}
}
