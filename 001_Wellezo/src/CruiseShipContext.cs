using System;
using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin.MarketV2Entity;

/// <summary>
/// The cruise ship machine's context: the player's visitor slots, the current and last cruise,
/// the orders the player filled or trashed, the last rank announced, and their save.
/// </summary>
public class CruiseShipContext : StateMachineContextBase
{
	private List<VisitorSlotModel> _slots = new List<VisitorSlotModel>();
	private readonly List<VisitorSlotModel> _ftueSlots = new List<VisitorSlotModel>();
	private readonly Dictionary<string, bool> _orderHistory = new Dictionary<string, bool>();

	public CruiseShipContext()
	{
		ID = "CruiseShip";
	}

	public new CruiseShipManager Manager { get; set; }

	public CruiseShip CurrentCruise { get; set; }

	public CruiseShip LastCruise { get; set; }

	/// <summary>The data of the current cruise, or of the last one.</summary>
	public ProtoCruiseShip MyData
	{
		get { CruiseShip cruise = CurrentCruise ?? LastCruise; return cruise == null ? null : cruise.Data; }
	}

	/// <summary>The player's visitor slots, as many as the cruise starts with.</summary>
	public List<VisitorSlotModel> Slots
	{
		get
		{
			int count = MyData == null ? 0 : MyData.startNumOrderSlots;
			while (_slots.Count < count)
			{
				_slots.Add(new VisitorSlotModel(null));
			}
			return _slots;
		}
	}

	public List<VisitorSlotModel> FtueSlots { get { return _ftueSlots; } }

	public int NumVisitorSlots { get { return Slots.Count; } }

	public bool HasAvailableSlot()
	{
		return Slots.Any(s => s.State == VisitorSlotModel.VisitorState.EMPTY);
	}

	/// <summary>Puts the order in the first empty slot; null when every slot is taken.</summary>
	public VisitorSlotModel AssignToSlot(MarketV2EntityCruiseShipBase order)
	{
		int index = Slots.FindIndex(s => s.State == VisitorSlotModel.VisitorState.EMPTY);
		if (index < 0)
		{
			return null;
		}
		return _slots[index] = new VisitorSlotModel(order);
	}

	public VisitorSlotModel AssignToSlot_FTUE(MarketV2EntityCruiseShipBase order)
	{
		var slot = new VisitorSlotModel(order);
		_ftueSlots.Add(slot);
		return slot;
	}

	/// <summary>A claimed order is the cruise's claimed order, from the slot it was put in.</summary>
	public void OnOrderClaimed(string orderId)
	{
		VisitorSlotModel slot = _slots.FirstOrDefault(s => s.MarketEntity != null && s.MarketEntity.GetOrderId() == orderId);
		if (CurrentCruise != null && slot != null)
		{
			CurrentCruise.CurrentClaimedOrders[orderId] = new CruiseShipOrderModel(slot.MarketEntity);
			CurrentCruise.ClaimedCount++;
		}
	}

	/// <summary>Records the order as filled or trashed and frees its slot.</summary>
	public void AddOrderToPersonalHistory(string orderId, bool completed)
	{
		_orderHistory[orderId] = completed;
		int index = _slots.FindIndex(s => s.MarketEntity != null && s.MarketEntity.GetOrderId() == orderId);
		if (index >= 0)
		{
			_slots[index] = new VisitorSlotModel(null);
		}
	}

	public Dictionary<string, bool> ExcursionOrderHistory { get { return _orderHistory; } }

	public int TotalOrdersFulfilled { get { return _orderHistory.Values.Count(c => c); } }

	public int OrdersFulfilledThisExcursion { get { return TotalOrdersFulfilled; } }

	public int MinOrdersRequired { get { return SVProtoDatabase.GetSettingOrDefault("CruiseShipMinOrders", 3); } }

	public bool MinOrdersRequirementMet { get { return TotalOrdersFulfilled >= MinOrdersRequired; } }

	/// <summary>Milestones reached by the club's score are announced once each.</summary>
	public void CheckAndUpdateMilestonesTracked()
	{
		if (CurrentCruise != null && Manager != null)
		{
			int reached = Manager.GetRewardMilestones((int)CurrentCruise.GuildScore, CurrentCruise.Goal) - 1;
			if (reached > CurrentCruise.LastNotifiedMilestone)
			{
				CurrentCruise.NotifyMilestone(reached, MinOrdersRequirementMet ? string.Empty : "_Unqualified");
			}
		}
	}

	public int LastNotifiedRank { get; private set; }

	public void MarkLastNotifiedRank(int rank)
	{
		LastNotifiedRank = rank;
	}

	public void NotifyRankChanged(int rank)
	{
		LastNotifiedRank = rank;
		SVAlertManager.AddAlert("CruiseShipRankChanged", "CruiseShip");
	}

	/// <summary>Forgets the cruises, slots and history: the next cruise starts afresh.</summary>
	public void ResetContext()
	{
		CurrentCruise = null;
		LastCruise = null;
		ResetForExcursion();
		LastNotifiedRank = 0;
	}

	public void ResetForExcursion()
	{
		_slots.Clear();
		_ftueSlots.Clear();
		_orderHistory.Clear();
	}

	/// <summary>The ended cruise becomes the last one; the callback runs once it is put away.</summary>
	public void FinalizeContextForCruiseEnd(Action callback)
	{
		if (CurrentCruise == null)
		{
			return;
		}
		LastCruise = CurrentCruise;
		CurrentCruise = null;
		ResetForExcursion();
		if (callback != null)
		{
			callback();
		}
	}

	public override bool IsFeatureEnabled()
	{
		return CruiseShipManager.IsFeatureEnabled();
	}

	public override BlobSaveDictionary GetBlobDataToSave()
	{
		var data = new BlobSaveDictionary();
		if (CurrentCruise != null)
		{
			data.Add("Current", CurrentCruise.GetBlobDataToSave());
		}
		if (LastCruise != null)
		{
			data.Add("Last", LastCruise.GetBlobDataToSave());
		}
		data.Add("Slots", new BlobSaveDictionary(_slots.Select((s, i) => new { Key = i.ToString(), Value = s.MarketEntity == null ? new BlobSaveDictionary() : new CruiseShipOrderModel(s.MarketEntity).GetBlobDataToSave() }).ToDictionary(p => p.Key, p => (object)p.Value).GetEnumerator()));
		data.Add("History", new BlobSaveDictionary(_orderHistory.ToDictionary(p => p.Key, p => (object)p.Value).GetEnumerator()));
		data.Add("Rank", LastNotifiedRank);
		return data;
	}

	public override void RestoreFromBlobData(Dictionary<string, object> savedData)
	{
		CurrentCruise = CruiseShip.FromBlobData(savedData.GetDictionary("Current"));
		LastCruise = CruiseShip.FromBlobData(savedData.GetDictionary("Last"));
		_slots = (savedData.GetDictionary("Slots") ?? new Dictionary<string, object>()).OrderBy(p => int.Parse(p.Key)).Select(p => p.Value as Dictionary<string, object>)
			.Select(s => new VisitorSlotModel(s == null || s.Count == 0 ? null : new CriuseShipBaseModel(s).GetMarketEntity())).ToList();
		_orderHistory.Clear();
		foreach (var entry in savedData.GetDictionary("History") ?? new Dictionary<string, object>())
		{
			_orderHistory[entry.Key] = Convert.ToBoolean(entry.Value);
		}
		LastNotifiedRank = savedData.GetOrDefault("Rank", 0);
		if (CurrentCruise != null)
		{
			foreach (VisitorSlotModel slot in _slots.Where(s => s.MarketEntity != null))
			{
				CurrentCruise.CurrentClaimedOrders[slot.MarketEntity.GetOrderId()] = new CruiseShipOrderModel(slot.MarketEntity);
			}
		}
	}
}
