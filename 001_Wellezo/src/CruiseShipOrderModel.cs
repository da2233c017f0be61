using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin.MarketV2Entity;

/// <summary>A visitor's order or quest on the cruise board, as the screens and the manager read it.</summary>
public class CruiseShipOrderModel : CriuseShipBaseModel
{
	public CruiseShipOrderModel(MarketV2EntityCruiseShipBase order) : base(order, false)
	{
	}

	public CruiseShipOrderModel(MarketV2EntityCruiseShipBase order, bool fulfilled) : base(order, fulfilled)
	{
	}

	/// <summary>A saved order, as GetBlobDataToSave wrote it.</summary>
	public CruiseShipOrderModel(Dictionary<string, object> saved) : base(saved)
	{
	}

	/// <summary>The order of that id among the board's orders, the club market's or the player's claimed ones.</summary>
	public CruiseShipOrderModel(string orderId, bool fulfilled) : base(Find(orderId), fulfilled)
	{
	}

	private static MarketV2EntityCruiseShipBase Find(string orderId)
	{
		CruiseShipManager manager = CruiseShipManager.Instance;
		CruiseShipOrderModel model;
		if (manager == null)
		{
			return null;
		}
		if (manager.CruiseShipOrders.TryGetValue(orderId, out model) || (manager.MyContext.CurrentCruise != null && manager.MyContext.CurrentCruise.CurrentClaimedOrders.TryGetValue(orderId, out model)))
		{
			return model.GetMarketEntity();
		}
		return manager.CruiseShipOrderMarketEntities.Concat<MarketV2EntityCruiseShipBase>(manager.CruiseShipQuestMarketEntities).FirstOrDefault(e => e.GetOrderId() == orderId);
	}

	/// <summary>The items the order asks for; none for a quest.</summary>
	public List<OrderTask> Tasks
	{
		get { var order = _cruiseshipOrderBase as MarketV2EntityCruiseShipOrder; return order == null ? new List<OrderTask>() : order.ImplicitOrder.Tasks; }
	}

	public bool HasQuestTask
	{
		get { return _cruiseshipOrderBase is MarketV2EntityCruiseShipQuest; }
	}

	public int QuestDuration
	{
		get { var quest = _cruiseshipOrderBase as MarketV2EntityCruiseShipQuest; return quest == null ? 0 : quest.QuestDuration; }
	}

	/// <summary>The level the order opens at: the quest's, or the highest of its items' unlock levels.</summary>
	public int OrderUnlockLevel
	{
		get
		{
			var quest = _cruiseshipOrderBase as MarketV2EntityCruiseShipQuest;
			if (quest != null)
			{
				return quest.QuestLevelUnlock;
			}
			return Tasks.Select(t => SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(t.ItemId)).Where(i => i != null).Select(i => i.levelUnlock).DefaultIfEmpty(0).Max();
		}
	}

	/// <summary>An order the player claimed can be filled once they hold the items it asks for.</summary>
	public bool CanCompleteOrder()
	{
		var order = _cruiseshipOrderBase as MarketV2EntityCruiseShipOrder;
		return order != null && order.IsClaimedById(SVGameManager.PlayerIDString) && InventoryHelper.CheckItems(order.ImplicitOrder.GetTaskCostDictionary(), InventoryHelper.Currency);
	}

	public int XpAmount
	{
		get { return _cruiseshipOrderBase != null ? _cruiseshipOrderBase.XpAmount : 0; }
	}

	/// <summary>The order's tasks as "item:amount" pairs, for the stats.</summary>
	public string GetTasksAsString()
	{
		var order = _cruiseshipOrderBase as MarketV2EntityCruiseShipOrder;
		return order == null ? string.Empty : string.Join(",", order.ImplicitOrder.Tasks.Select(t => t.ItemId + ":" + t.Amount));
	}

	/// <summary>The quest's tasks as "task:amount" pairs, for the stats.</summary>
	public string GetQuestTasksAsString()
	{
		var quest = _cruiseshipOrderBase as MarketV2EntityCruiseShipQuest;
		return quest == null ? string.Empty : string.Join(",", quest.QuestTaskIds.Select((t, i) => t + ":" + quest.QuestTasksAmount[i]));
	}
}
