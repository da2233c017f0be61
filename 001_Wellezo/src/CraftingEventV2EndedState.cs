/// <summary>
/// The crafting event after its last phase or its end time.
/// </summary>
public class CraftingEventV2EndedState : EventV2EndState<CraftingEventV2Manager.Trigger, CraftingEventV2Manager.EventContext>
{
}
