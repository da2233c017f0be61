using UnityEngine;

/// <summary>A cruise visitor standing on the board: the slot it shows and the node it stands on.</summary>
public class VisitorGameboardViewModel : MonoBehaviour
{
	public VisitorSlotModel Model { get; private set; }

	public VisitorSpawnNode Node { get; private set; }

	public void Initialize(object data, VisitorSpawnNode node, VisitorSlotModel model)
	{
		Node = node;
		Model = model;
	}
}
