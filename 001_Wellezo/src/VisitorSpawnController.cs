using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Keeps the board's visitor spawn nodes and the visitors standing on them.</summary>
public class VisitorSpawnController : MonoBehaviour
{
	private readonly List<VisitorSpawnNode> _nodes = new List<VisitorSpawnNode>();

	public static VisitorSpawnController Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
		CruiseShipContext.SlotAssigned += OnSlotAssigned;
		CruiseShipManager.CompletedOrder += OnVisitorLeaves;
		CruiseShipManager.TrashedOrder += OnVisitorLeaves;
	}

	private void OnDestroy()
	{
		CruiseShipContext.SlotAssigned -= OnSlotAssigned;
		CruiseShipManager.CompletedOrder -= OnVisitorLeaves;
		CruiseShipManager.TrashedOrder -= OnVisitorLeaves;
	}

	/// <summary>The visitor of an order put in a slot comes to the first free node.</summary>
	private void OnSlotAssigned(VisitorSlotModel slot)
	{
		VisitorSpawnNode node = _nodes.FirstOrDefault(n => n != null && !n.IsOccupied);
		if (node != null)
		{
			node.CreateVisitor(slot);
		}
	}

	/// <summary>The visitor of a filled or trashed order leaves its node.</summary>
	private void OnVisitorLeaves(string orderId)
	{
		foreach (VisitorSpawnNode node in _nodes.Where(n => n != null && n.Visitor != null && n.Visitor.Model.MarketEntity != null && n.Visitor.Model.MarketEntity.GetOrderId() == orderId).ToList())
		{
			node.RemoveVisitor();
		}
	}

	/// <summary>
	/// A node joins the board: a free one takes the visitor of a claimed order that stands on no node
	/// yet (one claimed before the node was there, as before a restart).
	/// </summary>
	public void RegisterSpawnNode(VisitorSpawnNode node)
	{
		_nodes.Add(node);
		CruiseShipContext context = CruiseShipManager.Instance == null ? null : CruiseShipManager.Instance.MyContext;
		VisitorSlotModel waiting = context == null ? null : context.Slots.FirstOrDefault(s => s.State == VisitorSlotModel.VisitorSlotState.ACTIVE);
		if (waiting != null && !node.IsOccupied)
		{
			node.CreateVisitor(waiting);
		}
	}

	/// <summary>The slots of the visitors standing on the nodes.</summary>
	public List<VisitorSlotModel> GetAllSpawnedVisitors()
	{
		return _nodes.Where(n => n.IsOccupied && n.Visitor != null).Select(n => n.Visitor.Model).ToList();
	}

	/// <summary>Removes every visitor from the board.</summary>
	public void CleanUp()
	{
		foreach (VisitorSpawnNode node in _nodes)
		{
			node.RemoveVisitor();
		}
	}
}
