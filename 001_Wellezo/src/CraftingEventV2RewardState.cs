public class CraftingEventV2RewardState : BaseCraftingEventV2RewardState<CraftingEventV2Manager.Trigger, CraftingEventV2Manager.EventContext>
{
	protected override string RewardDialog { get { return _context.ProtoEventV2.RewardDialog; } }
	protected override ProtoQuest PhaseQuest { get { return _context.CurrentPhase.quest; } }
	protected override string LootTableId { get { return _context.CurrentPhase.data.rewardsLootTableId; } }

	protected override void OpenRewardDialog()
	{
		OpenRewardDialog<CraftingEventV2_RewardViewModel>();
	}

	/// <summary>
	/// The phase's loot is granted and the reward dialog closes, as collecting leaves the state.
	/// </summary>
	protected override void DoExiting()
	{
		base.DoExiting();
		SVUIManager.Instance.CloseDialogsByType<CraftingEventV2_RewardViewModel>();
	}

	protected override void AdvancePhase()
	{
		if (!_context.IsLastPhase)
		{
			_context.PhaseIndex++;
		}
	}
}
