/// <summary>The cruise has ended: the milestone rewards the club's happiness reached are granted once, then the leaderboard rewards follow.</summary>
public class CruiseShipRewardsState : CruiseShipStateBase
{
	public override bool IsActiveForMeState { get { return true; } }

	public override bool IsActiveForAllState { get { return true; } }

	protected override void DoEntering()
	{
		_manager.HandleExcursionEnded();
		_manager.CalculateRewardsEarned((int)_context.CurrentCruise.GuildScore);
		_manager.GrantRewards();
		_manager.addFinalRewardsCruise();
		_machine.Trigger(CruiseShipTrigger.LeaderboardRewards);
	}

	protected override void DoEnteringFromStorage()
	{
		_machine.Trigger(CruiseShipTrigger.LeaderboardRewards);
	}
}
