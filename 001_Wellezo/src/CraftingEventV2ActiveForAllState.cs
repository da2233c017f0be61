/// <summary>
/// The crafting event open to all; its intro card starts it for the player.
/// </summary>
public class CraftingEventV2ActiveForAllState : EventV2ActiveForAllState<CraftingEventV2Manager.Trigger, CraftingEventV2Manager.EventContext>
{
	protected override void OnStartEvent()
	{
		_machine.Trigger(CraftingEventV2Manager.Trigger.StartEvent);
	}
}
