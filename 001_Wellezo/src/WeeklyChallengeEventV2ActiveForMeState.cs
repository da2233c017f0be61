/*
 * Moves the weekly challenge from its active-for-me state into a running challenge, or sends it to
 * the disabled trigger when the context asks for that. A 3-second periodic check keeps testing the
 * disable flag while this state is current. It is subscribed on either kind of entry and removed
 * on exit.
 */
using UnityEngine;

public class WeeklyChallengeEventV2ActiveForMeState : EventV2ActiveForAllState<WeeklyChallengeEventV2Manager.Trigger, WeeklyChallengeEventV2Manager.EventContext>
{
	public override bool IsActiveForMeState { get { return true; } }

	protected override void OnStartEvent()
	{
		if (CheckDisable())
		{
			return;
		}

		// -1 marks a fresh challenge, and the active state checks it to set up reward thresholds.
		_context.ChallengeStartTimestamp    = -1;
		_context.ChallengeCooldownTimestamp = -1;
		base.OnStartEvent();
		_machine.Trigger(WeeklyChallengeEventV2Manager.Trigger.StartChallenge);
	}

	protected override void DoEnteringFromStorage()
	{
		SVGameNotifications.PeriodicUpdate3Sec += CheckUpdate;
		base.DoEnteringFromStorage();
	}
	protected override void DoEntering()
	{
		SVGameNotifications.PeriodicUpdate3Sec += CheckUpdate;
		base.DoEntering();
	}
	
	private void CheckUpdate()
	{
		CheckDisable();
	}
	
	private bool CheckDisable()
	{
		if (_context != null && _context.ShouldDisable)
		{
			_machine.Trigger(WeeklyChallengeEventV2Manager.Trigger.DisableEvent);
			return true;
		}

		return false;
	}

	protected override void DoExiting()
	{
		SVGameNotifications.PeriodicUpdate3Sec -= CheckUpdate;
		base.DoExiting();
	}
}
