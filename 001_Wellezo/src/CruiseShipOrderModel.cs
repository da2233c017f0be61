using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin.MarketV2Entity;

/// <summary>A visitor's order or quest on the cruise board, as the screens and the manager read it.</summary>
public class CruiseShipOrderModel : CriuseShipBaseModel
{
	public CruiseShipOrderModel(MarketV2EntityCruiseShipBase order) : base(order, false)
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
