using System;
using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.MarketV2Model;

namespace Legacy.Wellezo.Dravalin.MarketV2Entity
{
	/// <summary>
	/// A visitor's order on the club's cruise market: the items its tasks ask for, read into an
	/// order (ImplicitOrder) with the entity's rewards.
	/// </summary>
	public class MarketV2EntityCruiseShipOrder : MarketV2EntityCruiseShipBase
	{
		public const string TASKS_KEY = "tasks";

		private Dictionary<string, object> _taskDict = new Dictionary<string, object>(0);

		public MarketV2EntityCruiseShipOrder(MarketDataModel parentItem) : base(parentItem)
		{
		}

		public MarketV2EntityCruiseShipOrder()
		{
		}

		/// <summary>The order the visitor asks for: its tasks and its rewards.</summary>
		public CruiseShipImplicitOrder ImplicitOrder { get; private set; }

		/// <summary>Valid while its parent holds it, the item is active, it belongs to the current cruise and has not expired.</summary>
		public override bool IsValid()
		{
			return _parentItem != null && _parentItem.GetEntity<MarketV2EntityCruiseShipOrder>() == this && _parentItem.State == MarketV2ItemState.ACTIVE
				&& CruiseShipManager.Instance != null && CruiseShipManager.Instance.MyContext != null && CruiseShipManager.Instance.MyContext.CurrentCruise != null
				&& _cruiseId == CruiseShipManager.Instance.MyContext.CurrentCruise.Id && !IsExpired();
		}

		public override bool IsClaimed()
		{
			return _parentItem != null && _parentItem.State == MarketV2ItemState.CLOSED && !string.IsNullOrEmpty(_parentItem.BuyerId);
		}

		protected override bool LoadEntityFromDict(Dictionary<string, object> dict)
		{
			if (!base.LoadEntityFromDict(dict))
			{
				return false;
			}
			_taskDict = dict.GetOrDefault<Dictionary<string, object>>(TASKS_KEY, null) ?? new Dictionary<string, object>(0);
			ImplicitOrder = new CruiseShipImplicitOrder();
			foreach (var task in _taskDict)
			{
				ImplicitOrder.Tasks.Add(new OrderTask { ItemId = task.Key, Amount = Convert.ToInt32(task.Value) });
			}
			foreach (var reward in _rewardDict)
			{
				ImplicitOrder.Rewards.Add(new ItemReward(reward.Key, Convert.ToInt32(reward.Value)));
			}
			return true;
		}

		protected override void SaveEntityToDict(Dictionary<string, object> dict)
		{
			base.SaveEntityToDict(dict);
			dict.Add(TASKS_KEY, _taskDict);
		}
	}
}
