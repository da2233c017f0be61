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

	/// <summary>
	/// A slot with an order has its visitor on the board or waiting; one past the slots the player
	/// has is locked; a freed slot cools down until its cool down ends.
	/// </summary>
	public VisitorSlotState State
	{
		get
		{
			if (MarketEntity != null)
			{
				return SpawnNode != null ? VisitorSlotState.OCCUPIED : VisitorSlotState.ACTIVE;
			}
			CruiseShipContext context = CruiseShipManager.Instance == null ? null : CruiseShipManager.Instance.MyContext;
			if (context != null && Index >= context.NumVisitorSlots)
			{
				return VisitorSlotState.LOCKED;
			}
			return SVTime.SecondsUntil(CooldownEndTimestamp) > 0 ? VisitorSlotState.COOLDOWN : VisitorSlotState.EMPTY;
		}
	}

	/// <summary>When a freed slot's cool down ends, on the device's clock as the excursion cell counts it down; 0 when it has none.</summary>
	public long CooldownEndTimestamp { get; set; }

	/// <summary>The happiness filling the slot's order gives the club.</summary>
	public int HappinessReward
	{
		get { return MarketEntity == null ? 0 : MarketEntity.HappinessAmount; }
	}

	/// <summary>The cruise theme's visitor of the slot's order.</summary>
	public ProtoCruiseShipVisitor VisitorData { get; private set; }

	/// <summary>The visitor's head, shown in the slot's cell.</summary>
	public GameObject VisitorHeadVisual { get; private set; }

	/// <summary>Whether the slot holds a club quest rather than an order of items.</summary>
	public bool HasQuestTask
	{
		get { return MarketEntity is MarketV2EntityCruiseShipQuest; }
	}

	/// <summary>The quest the slot's quest order runs, by the order's id; null while none runs.</summary>
	public ProtoQuest GetQuest()
	{
		return HasQuestTask && SVQuestManager.Instance != null ? SVQuestManager.Instance.GetQuest(MarketEntity.GetOrderId()) : null;
	}

	public bool IsQuestComplete
	{
		get { return HasQuestTask && SVQuestManager.isQuestCompleted(MarketEntity.GetOrderId()); }
	}

	/// <summary>A quest with a time limit is expired once its expiry time has passed on the server's clock.</summary>
	public bool IsQuestExpired()
	{
		var quest = MarketEntity as MarketV2EntityCruiseShipQuest;
		return quest != null && quest.DoesQuestExpire && quest.QuestExpireTime <= NetStatus.ServerTime;
	}

	/// <summary>Moves the camera to the visitor on the board; at once when instant.</summary>
	public void PanToVisitor(bool instant)
	{
		if (SpawnNode != null)
		{
			SVRtsCameraController.FocusCameraAt(SpawnNode.transform.position, 0f, null, instant ? 0f : 1f);
		}
	}

	/// <summary>Buys the next slot for the player.</summary>
	public bool BuySlot()
	{
		return CruiseShipManager.Instance.MyContext.BuySlot();
	}

	/// <summary>Ends the slot's cool down for its fast-finish cost in the hard currency; false when the player cannot pay.</summary>
	public bool SkipCooldown()
	{
		if (State != VisitorSlotState.COOLDOWN)
		{
			return false;
		}
		int cost = SVFastFinish.GetFastFinishCost((int)SVTime.SecondsUntil(CooldownEndTimestamp), false);
		if (!InventoryHelper.Currency.Remove(GameProtoDatabase.GetHardCostCurrencyName(), cost, "Cruiseship Skip Slot Cooldown"))
		{
			SVEngineNotifications.RaiseNeedMorePremiumCurrency("CruiseShip", "SkipSlotCooldown", cost);
			return false;
		}
		CooldownEndTimestamp = 0;
		SVGameManager.RequestSaveUserBlob();
		return true;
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
			VisitorData = cruise.ThemeData.visitors[visitorId % cruise.ThemeData.visitors.Count];
			VisitorPrefab = SVAssetManager.Load<GameObject>(VisitorData.visitorPrefab);
			VisitorHeadVisual = string.IsNullOrEmpty(VisitorData.visitorHeadVisual) ? null : SVAssetManager.Load<GameObject>(VisitorData.visitorHeadVisual);
		}
	}
}
