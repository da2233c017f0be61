/*
 * Before the event is active for everyone, checks the disable flag on a 3-second tick and again
 * when activation is requested. If the flag is set it fires DisableEvent. Otherwise activation
 * resets both challenge timestamps to -1, marking a fresh challenge, and fires ActivateForAll.
 */
using UnityEngine;

public class WeeklyChallengeEventV2NotStartedState : EventV2NotStartedState<
	WeeklyChallengeEventV2Manager.Trigger,
	WeeklyChallengeEventV2Manager.EventContext>
{
	protected override void ActivateForAll()
	{
		if (CheckDisable())
		{
			return;
		}

		_context.ChallengeStartTimestamp = -1;
		_context.ChallengeCooldownTimestamp = -1;

		_machine.Trigger(WeeklyChallengeEventV2Manager.Trigger.ActivateForAll);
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
