/// <summary>
/// Terminal state: entering or leaving has no effects, and no poll is set up to leave it.
/// </summary>
public class WeeklyChallengeEventV2DisabledState : EventV2State<WeeklyChallengeEventV2Manager.Trigger, WeeklyChallengeEventV2Manager.EventContext>
{
	public override bool IsActiveForMeState { get { return true; } }
	public override bool IsActiveForAllState { get { return true; } }

	protected override void DoEnteringFromStorage()
	{
	}

	protected override void DoEntering()
	{
		// Don't want to do anything here
	}

	protected override void DoExiting()
	{
		// Don't want to do anything here
	}
}
