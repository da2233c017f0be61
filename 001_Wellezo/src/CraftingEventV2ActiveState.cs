/// <summary>
/// A running phase of the crafting event; its reward follows when its quest completes.
/// </summary>
public class CraftingEventV2ActiveState : BaseCraftingEventV2ActiveState<CraftingEventV2Manager.Trigger, CraftingEventV2Manager.EventContext>
{
	protected override ProtoQuest PhaseQuest { get { return _context.CurrentPhase.quest; } }

	protected override void StartPhaseIfUnlocked()
	{
		_context.CurrentPhase.StartPhaseIfUnlocked();
	}

	protected override void TransitionToNextPhase()
	{
		_machine.Trigger(CraftingEventV2Manager.Trigger.StartReward);
	}
}
