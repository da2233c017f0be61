using System;
using UnityEngine;

/// <summary>
/// A board object (its SVDataScript shows its ProtoMill) that a tool is used on: its tool completes
/// it, which tells ObjectToolCompleteTap.
/// </summary>
public class ObjectToolInteractStage : MonoBehaviour, IToolInteractDelegate
{
	public static event Action<ProtoMill, int> ObjectToolCompleteTap;

	public string Tool;
	public int RecipeIndex;

	public bool OnInteract(string tool)
	{
		SVDataScript script = GetComponent<SVDataScript>();
		if (tool != Tool || script == null || !(script.Data is ProtoMill))
		{
			return false;
		}
		if (ObjectToolCompleteTap != null)
		{
			ObjectToolCompleteTap((ProtoMill)script.Data, RecipeIndex);
		}
		return true;
	}
}
