/// <summary>
/// Its ActivateForAll fires the trigger that moves the co-op machine into its challenge-active
/// state.
/// </summary>
public class CoopEventV2NotStartedState : EventV2NotStartedState<CoopEventV2Manager.Trigger, CoopEventV2Manager.EventContext>
{
	protected override void ActivateForAll()
	{
		_machine.Trigger(CoopEventV2Manager.Trigger.ActivateForAll);
	}
}
