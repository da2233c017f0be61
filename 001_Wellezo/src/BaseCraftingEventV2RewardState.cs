/// <summary>
/// A phased event's phase reward: the reward dialog opens on entry, fresh or restored; collecting
/// it moves the machine on, and the state grants the phase's loot table and advances the phase.
/// </summary>
public abstract class BaseCraftingEventV2RewardState<TriggerType, ContextType> : EventV2State<TriggerType, ContextType>
	where ContextType : StateMachineContextBase, IEventTypeV2Context
{
	public override bool IsActiveForMeState
	{
		get { return true; }
	}

	public override bool IsActiveForAllState
	{
		get { return true; }
	}

	protected abstract string RewardDialog { get; }

	protected abstract ProtoQuest PhaseQuest { get; }

	protected abstract string LootTableId { get; }

	protected abstract void OpenRewardDialog();

	protected abstract void AdvancePhase();

	protected override void DoEnteringFromStorage()
	{
		OpenRewardDialog();
	}

	protected override void DoEntering()
	{
		OpenRewardDialog();
	}

	/// <summary>
	/// Leaving the reward is its collect: the phase's loot table is granted and the phase advances.
	/// </summary>
	protected override void DoExiting()
	{
		foreach (BaseReward reward in LootTableManager.Instance.RollRewards(LootTableId))
		{
			if (reward is IGrantableReward)
			{
				(reward as IGrantableReward).Grant(false);
			}
		}
		AdvancePhase();
		SVGameManager.RequestSaveUserBlob();
	}

	/// <summary>
	/// Opens the event's reward dialog with a view model of type T.
	/// </summary>
	protected void OpenRewardDialog<T>() where T : ViewModelBase
	{
		_context.manager.OpenEventDialog<T>(RewardDialog);
	}
}
