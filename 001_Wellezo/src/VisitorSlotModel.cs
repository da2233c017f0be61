using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.MarketV2Entity;
using UnityEngine;

/// <summary>A visitor slot of the cruise board: the order it holds and the node its visitor stands on.</summary>
public class VisitorSlotModel
{
	/// <summary>
	/// A slot's state, in the order the excursion list shows them: a visitor on the board, an
	/// order waiting for its visitor, a slot cooling down, an empty slot, a slot still to buy.
	/// </summary>
	public enum VisitorSlotState
	{
		OCCUPIED,
		ACTIVE,
		COOLDOWN,
		EMPTY,
		LOCKED
	}

	public VisitorSlotModel(MarketV2EntityCruiseShipBase marketEntity)
	{
		MarketEntity = marketEntity;
		if (marketEntity != null && CruiseShipManager.Instance != null && CruiseShipManager.Instance.MyContext != null)
		{
			DEBUG_UPDATE_VISUALS(marketEntity.GetVisitorId());
		}
	}

	public MarketV2EntityCruiseShipBase MarketEntity { get; private set; }

	/// <summary>The slot's place among the player's slots.</summary>
	public int Index { get; set; }

	public VisitorSlotState State
	{
		get { return MarketEntity == null ? VisitorSlotState.EMPTY : SpawnNode != null ? VisitorSlotState.OCCUPIED : VisitorSlotState.ACTIVE; }
	}

	public VisitorSpawnNode SpawnNode { get; private set; }

	/// <summary>The visitor's board prefab, from the cruise theme's visitor of the order's visitor id.</summary>
	public GameObject VisitorPrefab { get; private set; }

	/// <summary>The items the slot's order asks for; none for a quest or an empty slot.</summary>
	public List<OrderTask> Tasks
	{
		get
		{
			var order = MarketEntity as MarketV2EntityCruiseShipOrder;
			return order == null || order.ImplicitOrder == null ? new List<OrderTask>() : order.ImplicitOrder.Tasks;
		}
	}

	public bool WasRecentlyBuyable { get; set; }

	public void SetNode(VisitorSpawnNode node)
	{
		SpawnNode = node;
	}

	public void DEBUG_UPDATE_VISUALS(int visitorId)
	{
		CruiseShip cruise = CruiseShipManager.Instance.MyContext.CurrentCruise;
		if (cruise != null && cruise.ThemeData != null && cruise.ThemeData.visitors.Count > 0)
		{
			VisitorPrefab = SVAssetManager.Load<GameObject>(cruise.ThemeData.visitors[visitorId % cruise.ThemeData.visitors.Count].visitorPrefab);
		}
	}
}
