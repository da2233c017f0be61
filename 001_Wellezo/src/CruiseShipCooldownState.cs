/// <summary>
/// Waits for the cruise schedule to show a cruise running by server time that the player's club
/// may take part in; it becomes the context's current cruise and the intro starts.
/// </summary>
public class CruiseShipCooldownState : CruiseShipStateBase
{
	public override bool IsActiveForMeState { get { return true; } }

	public override bool IsActiveForAllState { get { return true; } }

	protected override void DoEntering()
	{
		CruiseShipDAO.DAOUpdate += TryStartIntro;
		TryStartIntro();
	}

	protected override void DoEnteringFromStorage()
	{
		DoEntering();
	}

	protected override void DoExiting()
	{
		CruiseShipDAO.DAOUpdate -= TryStartIntro;
		base.DoExiting();
	}

	private void TryStartIntro()
	{
		if (!CanDoStateChanges || !CheckEnabledOrTriggerReset())
		{
			return;
		}
		CruiseShip cruise = _manager.MyCruiseShipDAO.CurrentCruise;
		if (cruise != null && _manager.CanParticipateInCruise(cruise))
		{
			_context.CurrentCruise = cruise;
			_manager.SetupCruiseTheme(cruise);
			_machine.Trigger(CruiseShipTrigger.StartIntro);
		}
	}
}
