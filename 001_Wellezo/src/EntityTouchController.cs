using UnityEngine;

/// <summary>
/// Hands a touch to a board object and then its parents: at each, to its gesture listeners and then
/// to its touch delegate, until one takes it.
/// </summary>
public class EntityTouchController : MonoBehaviour
{
	public static EntityTouchController Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>Returns true when something on the object or a parent took the touch.</summary>
	public bool HandleGestureOnObject(SVGestureEvent gesture, GameObject target)
	{
		for (Transform at = target == null ? null : target.transform; at != null; at = at.parent)
		{
			foreach (IGestureListener listener in at.GetComponents<IGestureListener>())
			{
				if (listener.HandleGesture(gesture))
				{
					return true;
				}
			}
			SVTouchDelegate touchDelegate = at.GetComponent<SVTouchDelegate>();
			if (touchDelegate != null && touchDelegate.OnTouch(gesture))
			{
				return true;
			}
		}
		return false;
	}
}
