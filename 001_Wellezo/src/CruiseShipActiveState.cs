using System;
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
		if (_context.CurrentCruise != null && !_context.CurrentCruise.HasLeaderboards(false))
		{
			_context.CurrentCruise.InitializeLeaderboards(false);
		}
		ExcursionStarted?.Invoke();
		ResetSubMachine();
	}

	protected override void DoEnteringFromStorage()
	{
		DoEntering();
	}

	protected override void DoExiting()
	{
		CruiseShipDAO.DAOUpdate -= Update;
		base.DoExiting();
	}

	/// <summary>Reads the club's orders again, generating more when the board has fewer than the cruise keeps.</summary>
	public void ResetSubMachine()
	{
		AllianceMarketV2Manager.Instance.Refresh(delegate
		{
			int missing = CruiseShipManager.MAX_ORDERS / 2 - CruiseShipManager.Instance.CruiseShipOrders.Count;
			if (missing > 0 && _context.CurrentCruise != null && _context.CurrentCruise.IsExcursionActive)
			{
				CruiseShipManager.Instance.CreateAllianceMarketOrders(missing, 0, response => AllianceMarketV2Manager.Instance.Refresh(null));
			}
		});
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
			ExcursionEnded?.Invoke();
			_machine.Trigger(CruiseShipTrigger.Rewards);
		}
	}
}
