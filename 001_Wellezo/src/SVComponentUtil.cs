using UnityEngine;

/// <summary>Helpers over an object's components.</summary>
public static class SVComponentUtil
{
	/// <summary>Enables every behaviour and collider on the object and its children.</summary>
	public static void EnableAllComponents(GameObject go)
	{
		foreach (Behaviour behaviour in go.GetComponentsInChildren<Behaviour>(true))
		{
			behaviour.enabled = true;
		}
		foreach (Collider collider in go.GetComponentsInChildren<Collider>(true))
		{
			collider.enabled = true;
		}
	}
}
