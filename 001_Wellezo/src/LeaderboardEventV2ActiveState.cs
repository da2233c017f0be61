using System;

/// <summary>
/// A leaderboard stage in play: the event points the player earns are added to the stage's score
/// and posted; once the server's clock passes the stage's end, the stage goes to its reward.
/// </summary>
public class LeaderboardEventV2ActiveState : EventV2State<LeaderboardEventV2Manager.Trigger, LeaderboardEventV2Manager.EventContext>, IStateMachineStateUpdate
{
	public override bool IsActiveForMeState
	{
		get { return _context.ActiveForMe; }
	}

	public override bool IsActiveForAllState
	{
		get { return true; }
	}

	protected override void DoEnteringFromStorage()
	{
		DoEntering();
	}

	protected override void DoEntering()
	{
		SVEngineNotifications.ResourceChanged += OnResourceChanged;
		LeaderboardStage stage = _context.CurrentStageData;
		stage.tier = _context.PersonalGoalTierValue.ContainsKey(_context.StageIndex) ? _context.PersonalGoalTierValue[_context.StageIndex] : string.Empty;
		stage.SyncScore(false, null, true);
	}

	protected override void DoExiting()
	{
		SVEngineNotifications.ResourceChanged -= OnResourceChanged;
	}

	private void OnResourceChanged(string inventory, string item, int amount, int delta, bool updateHud)
	{
		LeaderboardStage stage = _context.CurrentStageData;
		if (delta > 0 && stage != null && item == stage.protoData.inventoryPointKey)
		{
			stage.AddScore(delta);
		}
	}

	public void Update()
	{
		LeaderboardStage stage = _context.CurrentStageData;
		if (stage == null || NetStatus.GetServerAuthoritativeTime(_context.ID) >= stage.endTime)
		{
			_machine.Trigger(LeaderboardEventV2Manager.Trigger.StartReward);
		}
	}
}
