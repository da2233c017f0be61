using System;
using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin.MarketV2Entity;
using Legacy.Wellezo.Dravalin.MarketV2Model;
using Solid.State;

/// <summary>
/// The cruise runs: the club's orders are read from the club market (more are generated while the
/// board has too few), and when the cruise ends by server time the rewards follow.
/// </summary>
public class CruiseShipActiveState : CruiseShipStateBase
{
	public static event Action ExcursionEnded;
	public static event Action ExcursionStarted;
	public static event Action<ISolidState> ActiveSubStateTransition;

	public override bool IsActiveForMeState { get { return true; } }

	public override bool IsActiveForAllState { get { return true; } }

	protected override void DoEntering()
	{
		_manager.MarkCruiseShipV1Played();
		CruiseShipDAO.DAOUpdate += Update;
		CruiseShipManager.ClaimedOrder += OnOrderTaken;
		CruiseShipManager.SkippedOrder += OnOrderTaken;
		CruiseShipManager.CompletedOrder += PayOrder;
		CruiseShipBoostViewModel.CruiseBoostGranted += ActivateBoost;
		AllianceManager.CurrentAllianceChanged += ReadClubsOrders;
		if (_context.CurrentCruise != null && !_context.CurrentCruise.HasLeaderboards(false))
		{
			_context.CurrentCruise.InitializeLeaderboards(false);
		}
		ExcursionStarted?.Invoke();
		ReadClubsOrders();
	}

	/// <summary>
	/// Reads the club's orders once the club is known: restored from the save, the state is entered
	/// before the guilds service has answered which club the player is in.
	/// </summary>
	private void ReadClubsOrders()
	{
		if (AllianceManager.CurrentAlliance != null)
		{
			ResetSubMachine();
		}
	}

	protected override void DoEnteringFromStorage()
	{
		DoEntering();
	}

	protected override void DoExiting()
	{
		CruiseShipDAO.DAOUpdate -= Update;
		CruiseShipManager.ClaimedOrder -= OnOrderTaken;
		CruiseShipManager.SkippedOrder -= OnOrderTaken;
		CruiseShipManager.CompletedOrder -= PayOrder;
		CruiseShipBoostViewModel.CruiseBoostGranted -= ActivateBoost;
		AllianceManager.CurrentAllianceChanged -= ReadClubsOrders;
		base.DoExiting();
	}

	/// <summary>True once the club's orders have been read since the state was entered.</summary>
	public bool IsPlayStateInitialized { get; private set; }

	/// <summary>Reads the club's orders again, generating more when the board has fewer than the cruise keeps.</summary>
	public void ResetSubMachine()
	{
		AllianceMarketV2Manager.Instance.Refresh(delegate
		{
			IsPlayStateInitialized = true;
			ActiveSubStateTransition?.Invoke(this);
			int missing = CruiseShipManager.MAX_ORDERS / 2 - CruiseShipManager.Instance.CruiseShipOrders.Count;
			if (missing > 0 && _context.CurrentCruise != null && _context.CurrentCruise.IsExcursionActive)
			{
				CruiseShipManager.Instance.CreateAllianceMarketOrders(missing, 0, response => AllianceMarketV2Manager.Instance.Refresh(null));
			}
		});
	}

	/// <summary>An order taken off the board is replaced.</summary>
	private void OnOrderTaken(string orderId)
	{
		ResetSubMachine();
	}

	/// <summary>A filled order pays the player its rewards; its happiness went to the club.</summary>
	private void PayOrder(string orderId)
	{
		CruiseShipOrderModel order = _context.ExcursionOrderHistory.LastOrDefault(o => o.OrderId == orderId && o.Fulfilled);
		var entity = order == null ? null : order.GetMarketEntity() as MarketV2EntityCruiseShipOrder;
		if (entity == null)
		{
			return;
		}
		foreach (ItemReward reward in entity.ImplicitOrder.Rewards.Where(r => r.ItemId != CruiseShipManager.HAPPINESS_ID))
		{
			reward.Grant();
		}
	}

	/// <summary>
	/// The bought happiness boost is used at once: its scroll leaves the inventory and the boost is
	/// listed on the market for the player, active for its configured duration.
	/// </summary>
	private void ActivateBoost()
	{
		BoostConfig config = DynamicBoostManager.Instance.GetConfigFromId(CruiseShipManager.CRUISE_BOOST);
		if (config == null || !InventoryHelper.Currency.Remove(config.Data.item, 1, "CruiseBoost Activate"))
		{
			return;
		}
		var boost = new Dictionary<string, object> { { "boostId", config.Data.item }, { "activatorId", SVGameManager.PlayerIDString } };
		MarketV2.Item.List(SVGameManager.PlayerIDString, MarketV2EntityType.Boost, boost, config.Data.duration, null);
	}

	public string GetSubStateName()
	{
		return _context.CurrentCruise != null && _context.CurrentCruise.IsExcursionActive ? "Excursion" : "Ended";
	}

	private void Update()
	{
		if (_context.CurrentCruise == null || !CheckEnabledOrTriggerReset())
		{
			return;
		}
		if (NetStatus.ServerTime >= _context.CurrentCruise.EndTimestamp)
		{
			_manager.HandleExcursionEnded();
			ExcursionEnded?.Invoke();
			_machine.Trigger(CruiseShipTrigger.Rewards);
		}
	}
}
