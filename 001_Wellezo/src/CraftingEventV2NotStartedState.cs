/// <summary>
/// Its ActivateForAll fires the trigger that moves the crafting machine into its open-to-all state.
/// </summary>
public class CraftingEventV2NotStartedState : EventV2NotStartedState<CraftingEventV2Manager.Trigger, CraftingEventV2Manager.EventContext>
{
	protected override void ActivateForAll()
	{
		_machine.Trigger(CraftingEventV2Manager.Trigger.ActivateForAll);
	}
}
