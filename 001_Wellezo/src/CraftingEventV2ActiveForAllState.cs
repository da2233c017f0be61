/// <summary>
/// The crafting event open to all; its intro card starts it for the player. The card opens once
/// each time the state is entered (at a start too), as soon as the player may join, checked every
/// 3 seconds.
/// </summary>
public class CraftingEventV2ActiveForAllState : EventV2ActiveForAllState<CraftingEventV2Manager.Trigger, CraftingEventV2Manager.EventContext>
{
	private bool _introOpened;

	protected override void DoEntering()
	{
		_introOpened = false;
		base.DoEntering();
		OpenIntroIfEligible();
	}

	protected override void DoEnteringFromStorage()
	{
		_introOpened = false;
		base.DoEnteringFromStorage();
		OpenIntroIfEligible();
	}

	protected override void RegisterHandlers()
	{
		base.RegisterHandlers();
		SVGameNotifications.PeriodicUpdate3Sec += OpenIntroIfEligible;
	}

	protected override void UnregisterHandlers()
	{
		base.UnregisterHandlers();
		SVGameNotifications.PeriodicUpdate3Sec -= OpenIntroIfEligible;
	}

	private void OpenIntroIfEligible()
	{
		if (!_introOpened && _manager != null && _manager.IsEligibleForMe())
		{
			_introOpened = true;
			(_manager as CraftingEventV2Manager).OpenIntroMOTD();
		}
	}

	protected override void OnStartEvent()
	{
		_machine.Trigger(CraftingEventV2Manager.Trigger.StartEvent);
	}
}
