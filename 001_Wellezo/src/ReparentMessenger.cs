using UnityEngine;

/// <summary>
/// Tells the IReparentedChildListeners on its parents when its object is put under them (or taken
/// from under them): on enabling, and at the end of any frame in which its parent changed.
/// </summary>
public class ReparentMessenger : MonoBehaviour
{
	private Transform _parent;

	private void OnEnable()
	{
		_parent = transform.parent;
		Tell(_parent, true);
	}

	private void LateUpdate()
	{
		if (transform.parent != _parent)
		{
			Tell(_parent, false);
			_parent = transform.parent;
			Tell(_parent, true);
		}
	}

	private void Tell(Transform parent, bool added)
	{
		for (Transform at = parent; at != null; at = at.parent)
		{
			foreach (IReparentedChildListener listener in at.GetComponents<IReparentedChildListener>())
			{
				if (added)
				{
					listener.OnChildAdded(this);
				}
				else
				{
					listener.OnChildRemoved(this);
				}
			}
		}
	}
}
