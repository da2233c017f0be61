/*
 * Calls the assigned handler on collision, passing itself; with no handler assigned, a collision
 * does nothing.
 */
using UnityEngine;

public class CollisionCallDelegate : MonoBehaviour {
	public delegate void OnActivate(CollisionCallDelegate dispatchingComponent);
	
	public OnActivate OnActivateMethod = null;
	
	public void OnCollision()
	{
		if (OnActivateMethod != null)
		{
			OnActivateMethod(this);
		}
	}
	
}
