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
	private readonly List<CruiseShipOrderModel> _orderHistory = new List<CruiseShipOrderModel>();

	public CruiseShipContext()
	{
		ID = "CruiseShip";
	}

	/// <summary>Raised with the slot an order was put in.</summary>
	public static event Action<VisitorSlotModel> SlotAssigned;

	/// <summary>Raised with the player's number of slots once they bought one more.</summary>
	public static event Action<int> SlotBought;

	private int _boughtSlots;

	public new CruiseShipManager Manager { get; set; }

	public CruiseShip CurrentCruise { get; set; }

	public CruiseShip LastCruise { get; set; }

	/// <summary>The data of the current cruise, or of the last one.</summary>
	public ProtoCruiseShip MyData
	{
		get { CruiseShip cruise = CurrentCruise ?? LastCruise; return cruise == null ? null : cruise.Data; }
	}

	/// <summary>The visitor slots up to the cruise's most: those past the ones the player has are locked.</summary>
	public List<VisitorSlotModel> Slots
	{
		get
		{
			int count = MyData == null ? 0 : MyData.maxNumOrderSlots;
			while (_slots.Count < count)
			{
				_slots.Add(new VisitorSlotModel(null) { Index = _slots.Count });
			}
			return _slots;
		}
	}

	/// <summary>What one more slot costs in the hard currency, from the cruise's slot cost expression.</summary>
	public int SlotCost
	{
		get { return MyData == null || MyData.slotGemCostExpression == null ? 0 : MyData.slotGemCostExpression.EvaluateOrDefault(0); }
	}

	/// <summary>Buys one more slot, up to the cruise's most; false when there is none to buy or the player cannot pay.</summary>
	public bool BuySlot()
	{
		string currency = GameProtoDatabase.GetHardCostCurrencyName();
		if (MyData == null || NumVisitorSlots >= MyData.maxNumOrderSlots || !InventoryHelper.Currency.Remove(currency, SlotCost, "Cruiseship Buy Slot"))
		{
			return false;
		}
		_boughtSlots++;
		if (SlotBought != null)
		{
			SlotBought(NumVisitorSlots);
		}
		SVGameManager.RequestSaveUserBlob();
		return true;
	}

	public List<VisitorSlotModel> FtueSlots { get { return _ftueSlots; } }

	/// <summary>The slots the player has: as many as the cruise starts with and the player bought.</summary>
	public int NumVisitorSlots
	{
		get { return MyData == null ? 0 : Math.Min(MyData.startNumOrderSlots + _boughtSlots, MyData.maxNumOrderSlots); }
	}

	public bool HasAvailableSlot()
	{
		return Slots.Any(s => s.State == VisitorSlotModel.VisitorSlotState.EMPTY);
	}

	/// <summary>Puts the order in the first empty slot; null when every slot is taken.</summary>
	public VisitorSlotModel AssignToSlot(MarketV2EntityCruiseShipBase order)
	{
		int index = Slots.FindIndex(s => s.State == VisitorSlotModel.VisitorSlotState.EMPTY);
		if (index < 0)
		{
			return null;
		}
		return Assigned(_slots[index] = new VisitorSlotModel(order) { Index = index });
	}

	public VisitorSlotModel AssignToSlot_FTUE(MarketV2EntityCruiseShipBase order)
	{
		var slot = new VisitorSlotModel(order) { Index = _ftueSlots.Count };
		_ftueSlots.Add(slot);
		return Assigned(slot);
	}

	private static VisitorSlotModel Assigned(VisitorSlotModel slot)
	{
		if (SlotAssigned != null)
		{
			SlotAssigned(slot);
		}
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

	/// <summary>Records the order of the slot as filled or trashed and frees the slot; a trashed order's slot cools down.</summary>
	public void AddOrderToPersonalHistory(string orderId, bool completed)
	{
		int index = _slots.FindIndex(s => s.MarketEntity != null && s.MarketEntity.GetOrderId() == orderId);
		if (index >= 0)
		{
			_orderHistory.Add(new CruiseShipOrderModel(_slots[index].MarketEntity, completed));
			_slots[index] = new VisitorSlotModel(null) { Index = index, CooldownEndTimestamp = completed || MyData == null ? 0 : SVTime.CurrentUnix() + MyData.trashCooldownSeconds };
		}
	}

	/// <summary>The orders the player filled or trashed in the cruise.</summary>
	public List<CruiseShipOrderModel> ExcursionOrderHistory { get { return _orderHistory; } }

	public int TotalOrdersFulfilled { get { return _orderHistory.Count(o => o.Fulfilled); } }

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

	/// <summary>Whether the player saw the personal goal unlock once the minimum orders were met.</summary>
	public bool PersonalGoalUnlockViewed { get; private set; }

	public void SetPersonalGoalUnlockedFlag()
	{
		PersonalGoalUnlockViewed = true;
		SVGameManager.RequestSaveUserBlob();
	}

	/// <summary>The club's cruise league, once a cruise has ended; before, the cruises' starting league.</summary>
	public string ClubLeagueId { get; private set; }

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

	/// <summary>The club's members by the happiness they gave in the cruise shown (the current, else the last).</summary>
	public List<Legacy.Wellezo.Dravalin.LeaderboardsV2Model.LeaderboardPlayerData> PlayerStats
	{
		get { CruiseShip cruise = CurrentCruise ?? LastCruise; return cruise == null ? null : cruise.AllTopContributors; }
	}

	/// <summary>The club's members who gave happiness in the cruise, by player id.</summary>
	public Dictionary<string, CruiseShipActiveMemberModel> GetCurrentActiveClubMembers()
	{
		CruiseShip cruise = CurrentCruise ?? LastCruise;
		return cruise == null ? new Dictionary<string, CruiseShipActiveMemberModel>() : cruise.AllTopContributors.Where(c => c.Score > 0).ToDictionary(c => c.PlayerId, c => new CruiseShipActiveMemberModel(c.PlayerId));
	}

	/// <summary>Forgets the cruises, slots and history: the next cruise starts afresh.</summary>
	public void ResetContext()
	{
		CurrentCruise = null;
		LastCruise = null;
		ResetForExcursion();
		_orderHistory.Clear();
		PersonalGoalUnlockViewed = false;
		_boughtSlots = 0;
		LastNotifiedRank = 0;
	}

	/// <summary>The excursion is over: its visitors leave their slots.</summary>
	public void ResetForExcursion()
	{
		_slots.Clear();
		_ftueSlots.Clear();
	}

	/// <summary>The ended cruise becomes the last one; the callback runs once it is put away.</summary>
	public void FinalizeContextForCruiseEnd(Action callback)
	{
		if (CurrentCruise == null)
		{
			return;
		}
		ProtoRealLeague next = CurrentCruise.getNextLeague();
		ClubLeagueId = next == null ? ClubLeagueId : next.id;
		LastCruise = CurrentCruise;
		CurrentCruise = null;
		ResetForExcursion();
		_orderHistory.Clear();
		PersonalGoalUnlockViewed = false;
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
		data.Add("Slots", new BlobSaveDictionary(_slots.Select((s, i) => new { Key = i.ToString(), Value = s.MarketEntity == null ? CooldownBlob(s) : new CruiseShipOrderModel(s.MarketEntity).GetBlobDataToSave() }).ToDictionary(p => p.Key, p => (object)p.Value).GetEnumerator()));
		data.Add("History", new BlobSaveDictionary(_orderHistory.Select((o, i) => new { Key = i.ToString(), Value = o.GetBlobDataToSave() }).ToDictionary(p => p.Key, p => (object)p.Value).GetEnumerator()));
		data.Add("Viewed", PersonalGoalUnlockViewed);
		data.Add("Bought", _boughtSlots);
		if (ClubLeagueId != null)
		{
			data.Add("League", ClubLeagueId);
		}
		data.Add("Rank", LastNotifiedRank);
		return data;
	}

	/// <summary>An empty slot saves only when its cool down ends.</summary>
	private static BlobSaveDictionary CooldownBlob(VisitorSlotModel slot)
	{
		var data = new BlobSaveDictionary();
		if (slot.CooldownEndTimestamp > 0)
		{
			data.Add("CooldownEnd", slot.CooldownEndTimestamp);
		}
		return data;
	}

	public override void RestoreFromBlobData(Dictionary<string, object> savedData)
	{
		CurrentCruise = CruiseShip.FromBlobData(savedData.GetDictionary("Current"));
		LastCruise = CruiseShip.FromBlobData(savedData.GetDictionary("Last"));
		_slots = (savedData.GetDictionary("Slots") ?? new Dictionary<string, object>()).OrderBy(p => int.Parse(p.Key)).Select(p => p.Value as Dictionary<string, object>)
			.Select((s, i) => new VisitorSlotModel(s == null || s.Count == 0 || s.ContainsKey("CooldownEnd") ? null : new CriuseShipBaseModel(s).GetMarketEntity()) { Index = i, CooldownEndTimestamp = s == null ? 0 : s.GetOrDefault("CooldownEnd", 0L) }).ToList();
		_orderHistory.Clear();
		_orderHistory.AddRange((savedData.GetDictionary("History") ?? new Dictionary<string, object>()).OrderBy(p => int.Parse(p.Key)).Select(p => new CruiseShipOrderModel((Dictionary<string, object>)p.Value)));
		PersonalGoalUnlockViewed = savedData.GetOrDefault("Viewed", false);
		_boughtSlots = savedData.GetOrDefault("Bought", 0);
		ClubLeagueId = savedData.GetOrDefault<string>("League", null);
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
