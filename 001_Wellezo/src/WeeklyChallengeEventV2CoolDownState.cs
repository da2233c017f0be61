/*
 * Holds the challenge between rounds by firing StartChallenge as soon as it is entered or
 * restored. It fires it again on every 3-second tick until the machine leaves this state, when the
 * tick handler is removed.
 */
using UnityEngine;

public class WeeklyChallengeEventV2CoolDownState : EventV2State<WeeklyChallengeEventV2Manager.Trigger, WeeklyChallengeEventV2Manager.EventContext> 
{
	public override bool IsActiveForMeState { get { return true; } }
	public override bool IsActiveForAllState { get { return true; } }
	
	protected override void DoEnteringFromStorage()
	{
		SVGameNotifications.PeriodicUpdate3Sec += DoUpdate;
		DoUpdate();
	}
	
	protected override void DoEntering()
	{
		SVGameNotifications.PeriodicUpdate3Sec += DoUpdate;
		DoUpdate();
	}
		
	protected override void DoExiting()
	{
		SVGameNotifications.PeriodicUpdate3Sec -= DoUpdate;
	}
	
	private void DoUpdate()
	{
		_machine.Trigger(WeeklyChallengeEventV2Manager.Trigger.StartChallenge);
	}
}
