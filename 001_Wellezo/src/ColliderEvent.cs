/*
 * On trigger entry, notifies the entering object's CollisionCallDelegate, if it has one.
 */
using UnityEngine;

public class ColliderEvent : MonoBehaviour { 
	
	
	
	void OnTriggerEnter(Collider other)
	{
		CollisionCallDelegate cd = other.gameObject.GetComponent<CollisionCallDelegate>();
		if (cd != null)
		{
			cd.OnCollision();
		}
	}

}
