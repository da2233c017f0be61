///
/// MonoBehavior script that toggles a gameobject's active status after a delay,
/// by default it starts with the gameobject's active state disabled on awake.
///
using UnityEngine;

public class ToggleActiveAfterDelay : MonoBehaviour 
{
	public float delay;
	public GameObject[] gameObjects;
	public bool toggleCollider;
	public bool deactivateAllOnAwake = true;

	void Awake()
	{
		if(deactivateAllOnAwake)
		{
			foreach(var g in gameObjects)
			{
				if(g != null && g.activeSelf)
				{
					g.SetActive(false);
				}
			}
		}
	}

	void Start() 
	{
		// Always true, so every object is turned on and every collider is enabled.
		bool active = true;
		foreach(var g in gameObjects)
		{
			if(g != null)
			{
				if(g.activeSelf != active)
				{
					// Only objects that are inactive at Start are scheduled. With
					// deactivateAllOnAwake set, that means every non-null object.
					StartCoroutine(GameHelper.DelayedSetActive(g, true, delay));
				}
				
				if(toggleCollider)
				{
					Collider collider = g.GetComponent<Collider>();
					if(collider != null)
					{
						collider.enabled = active;
					}
				}
			}
		}
	}
}
