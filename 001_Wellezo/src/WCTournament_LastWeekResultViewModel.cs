/*
 * Shows the player's previous result from a weekly challenge tournament leaderboard: the top three
 * members, the player's rank and score, and the league. Initialize needs exactly one tournament
 * context model. It takes that model's leaderboard, runs base initialization, and then loads the
 * snapshot. UpdateCachedMembers fetches the snapshot at timestamp 0 and requests game data for
 * real members not yet known to SocialManager as friends. When that data arrives it runs again and
 * refreshes all bindings. Each league getter resolves the snapshot's LeagueId to a
 * ProtoRealLeague.
 */
using System.Linq;
using System;
using Com.Cymetec.ClientFramework;
using Com.Cymetec.ClientFramework.UI;
using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.ZLocalization;

public class WCTournament_LastWeekResultViewModel : ViewModelBase
{
	private WeeklyChallengeEventV2Manager.WeeklyChallengeTournamentContext _tournament;
	private PeriodicLeaderboard _leaderboard;
	private PeriodicLeaderboard.LeaderboardSnapshot _snapshot;

	public WCTournament_LastWeekResultViewModel() 
	{}

	public override void Initialize(ViewModelBase parent, params object[] models) 
	{
		if (models.Length != 1 
			|| !(models[0] is WeeklyChallengeEventV2Manager.WeeklyChallengeTournamentContext))
		{
			return;
		}

		_tournament = models[0] as WeeklyChallengeEventV2Manager.WeeklyChallengeTournamentContext;
		_leaderboard = _tournament.Leaderboard;
		base.Initialize(parent, models);
		UpdateCachedMembers(true);
	}
	
	private void UpdateCachedMembers(bool addMissing = false)
	{
		_snapshot = _leaderboard.GetLeaderboardSnapshotFromTimestamp(0);
		// No change notice is raised without a snapshot, and the getters keep returning their
		// defaults.
		if( _snapshot == null ){ return; }

		var uncachedFriends = new List<string>();
		foreach (var member in _snapshot.Members)
		{
			if (member is RealLeaderboardMember)
			{
				var friend = SocialManager.Instance.GetFriendByPID(member.PlayerId);
				if (friend == null)
				{
					uncachedFriends.Add(member.PlayerId);
				}
			}
		}

		// The callback calls back with addMissing false, so it refreshes bindings but never sends
		// another request.
		if (addMissing && uncachedFriends.Count > 0)
		{
			SocialManager.Instance.GetGameDataForFriends(uncachedFriends, () =>
			{
				UpdateCachedMembers();
			});
		}

		NotifyAllPropertiesChanged();
	}

	public BaseLeaderboardMember[] GetMembers
	{
		get
		{
			if(_snapshot != null)
			{
				// Returns at most the first three members, in snapshot order.
				return _snapshot.Members.Take(3).ToArray();
			}

			return new BaseLeaderboardMember[0];
		}
	}

	public int getLastRank
	{
		get {
			if( _snapshot != null ){
				var playerMember = _snapshot.GetPlayerMember();
				if ( playerMember != null ) {
					// Rank is stored zero-based and shown one-based; for example, Rank 0 displays
					// as 1. With no snapshot or player entry this returns 15.
					return playerMember.Rank + 1;
				}
			}
			return 15;
		}
	}

	public int getLastScore
	{
		get {
			if( _snapshot != null ){
				var playerMember = _snapshot.GetPlayerMember();
				if ( playerMember != null ) {
					return playerMember.Score;
				}
			}
			return 0;
		}
	}

	public bool canSurfaceLeagues
	{
		// Requires leagues to be enabled and the snapshot's league to resolve to a
		// ProtoRealLeague.
		get { return LeaderboardManager.areLeaguesEnabled && getLastLeague != null; }
	}

	public int getLastLeagueChange
	{
		get {
			if( _snapshot != null ){
				return _snapshot.LeagueChange;
			}
			return 0;
		}
	}

    public ProtoLeague getLastLeague
    {
        get
        {
            if (_snapshot != null && !string.IsNullOrEmpty(_snapshot.LeagueId))
            {
            	return SVProtoDatabase.GetDataByTypeAndId<ProtoRealLeague>(_snapshot.LeagueId);
            }
            return null;
        }
    }

	public string getLastLeagueIcon
	{
		get { 
			// getLastLeague is declared as ProtoLeague, so it is cast back to reach league fields.
			// Each league getter repeats the database lookup.
			ProtoRealLeague league = this.getLastLeague as ProtoRealLeague;
			if (league != null) {
				return league.leagueIcon;
			}
			return String.Empty;
		}
	}

	public string getLastLeagueNumber
	{
		get {
			ProtoRealLeague league = this.getLastLeague as ProtoRealLeague;
			if (league != null) {
				return league.GetLeagueNumber("WeeklyChallenge_League");
			}
			return String.Empty;
		}
	}

	public bool doesLastLeagueHaveNumber
	{
		get {
			ProtoRealLeague league = this.getLastLeague as ProtoRealLeague;
			if (league != null) {
				// True only for a positive leagueLevel.
				return league.leagueLevel > 0;
			}
			return false;
		}
	}

	public bool isDiamondLeague
	{
		get {
			ProtoRealLeague league = this.getLastLeague as ProtoRealLeague;
			if (league != null) {
				return league.IsDiamondLeague("WeeklyChallenge_League");
			}
			return false;
		}
	}
}
