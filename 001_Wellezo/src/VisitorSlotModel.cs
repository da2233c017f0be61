using Legacy.Wellezo.Dravalin.MarketV2Entity;
using UnityEngine;

/// <summary>A visitor slot of the cruise board: the order it holds and the node its visitor stands on.</summary>
public class VisitorSlotModel
{
	public enum VisitorState
	{
		EMPTY,
		ACTIVE
	}

	public VisitorSlotModel(MarketV2EntityCruiseShipBase marketEntity)
	{
		MarketEntity = marketEntity;
	}

	public MarketV2EntityCruiseShipBase MarketEntity { get; private set; }

	public VisitorState State
	{
		get { return MarketEntity == null ? VisitorState.EMPTY : VisitorState.ACTIVE; }
	}

	public VisitorSpawnNode SpawnNode { get; private set; }

	/// <summary>The visitor's board prefab, from the cruise theme's visitor of the order's visitor id.</summary>
	public GameObject VisitorPrefab { get; private set; }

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
			VisitorPrefab = Resources.Load<GameObject>(cruise.ThemeData.visitors[visitorId % cruise.ThemeData.visitors.Count].visitorPrefab);
		}
	}
}
