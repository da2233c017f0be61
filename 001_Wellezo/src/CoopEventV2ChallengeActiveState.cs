/// <summary>
/// The co-op event while it is open: its challenges run one after another.
/// </summary>
public class CoopEventV2ChallengeActiveState : EventV2State<CoopEventV2Manager.Trigger, CoopEventV2Manager.EventContext>
{
	public override bool IsActiveForMeState
	{
		get { return true; }
	}

	public override bool IsActiveForAllState
	{
		get { return true; }
	}
}
