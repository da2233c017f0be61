/// <summary>
/// The cruise has ended: once the club's leaderboards have answered again, the milestone rewards
/// the club's happiness reached are granted once, then the leaderboard rewards follow.
/// </summary>
public class CruiseShipRewardsState : CruiseShipStateBase
{
	private bool _readingClubScore;

	public override bool IsActiveForMeState { get { return true; } }

	public override bool IsActiveForAllState { get { return true; } }

	protected override void DoEntering()
	{
		CruiseShip.HappinessUpdated += OnClubScoreRead;
		CruiseShip.TopContributorsUpdated += OnClubScoreRead;
		AllianceManager.CurrentAllianceChanged += ReadClubScore;
		ReadClubScore();
	}

	protected override void DoEnteringFromStorage()
	{
		_machine.Trigger(CruiseShipTrigger.LeaderboardRewards);
	}

	protected override void DoExiting()
	{
		CruiseShip.HappinessUpdated -= OnClubScoreRead;
		CruiseShip.TopContributorsUpdated -= OnClubScoreRead;
		AllianceManager.CurrentAllianceChanged -= ReadClubScore;
		_readingClubScore = false;
		base.DoExiting();
	}

	/// <summary>
	/// Reads the club's leaderboards again, made once the club is known (the cruise may have ended
	/// while the player was away): the score they last answered may be old.
	/// </summary>
	private void ReadClubScore()
	{
		CruiseShip cruise = _context.CurrentCruise;
		if (_readingClubScore || AllianceManager.CurrentAlliance == null || cruise == null)
		{
			return;
		}
		_readingClubScore = true;
		if (!cruise.HasLeaderboards(true))
		{
			cruise.InitializeLeaderboards(true);
		}
		cruise.GuildLeaderboard.ForceRefresh(true);
		cruise.TopContributorLeaderboard.ForceRefresh(true);
	}

	private void OnClubScoreRead(string cruiseId)
	{
		CruiseShip cruise = _context.CurrentCruise;
		if (!_readingClubScore || cruise == null || cruise.Id != cruiseId || !cruise.AreLeaderboardsInitialized(true))
		{
			return;
		}
		_readingClubScore = false;
		_manager.CalculateRewardsEarned((int)cruise.GuildScore);
		_manager.GrantRewards();
		_manager.addFinalRewardsCruise();
		_machine.Trigger(CruiseShipTrigger.LeaderboardRewards);
	}
}
