/*
 * Settles the tournament at the end of a challenge. On entry it starts a coroutine on the
 * context's manager that retries once per second until leaderboards are initialized. It then
 * expires reels, collects tournament rewards when a payout is due and points were earned, and
 * tracks the player's points and rank. OnTournamentRewardCollected is reached through the
 * tournament's completion event or called directly. It reassigns the leaderboard, records weekly
 * history and fires EndReward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Legacy.Wellezo.Dravalin.ZLocalization;

public class WeeklyChallengeEventV2TournamentRewardState : EventV2State<WeeklyChallengeEventV2Manager.Trigger, WeeklyChallengeEventV2Manager.EventContext>
{
	private bool         _isWaitingForLeaderboard = false;
	private Coroutine    _update;
	
	public override bool IsActiveForMeState { get { return true; } }
	public override bool IsActiveForAllState { get { return true; } }

	protected override void DoEnteringFromStorage()
	{
		DoEntering();
	}

	protected override void DoEntering()
	{
		WeeklyChallengeEventV2Manager.WeeklyChallengeTournamentContext.OnTournamentCollectionComplete += OnTournamentRewardCollected;
		// With no manager or an uninitialized one, the coroutine keeps returning false until the
		// initialization handler clears the flag.
		if (LeaderboardManager.Instance == null || !LeaderboardManager.Instance.IsInitialized)
		{
			_isWaitingForLeaderboard = true;
			LeaderboardManager.OnLeaderboardsInitialized += OnLeaderboardsInitialized;
		}

		_update = _context.manager.StartCoroutine(PeriodicUpdate());
	}

	private void OnLeaderboardsInitialized()
	{
		LeaderboardManager.OnLeaderboardsInitialized -= OnLeaderboardsInitialized;
		_isWaitingForLeaderboard = false;
	}

	private IEnumerator PeriodicUpdate()
	{
		while(!TryTournamentRewardFlow())
		{
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	private bool TryTournamentRewardFlow()
	{
		if (_isWaitingForLeaderboard)
		{
			return false;
		}
		
		// expire finished reels first
		if (_context.Tournament != null)
		{
			// Reels are expired before payout is checked.
			_context.Tournament.ExpireReels();
		}

		// A point total of zero skips collection even when a payout is due.
		if (_context.Tournament != null
			&& _context.Tournament.Leaderboard != null
			&& _context.Tournament.NeedsPayout
			&& _context.getCurrentEventPoints() > 0)
		{
			_context.Tournament.CollectTournamentRewards();
		}
		else
		{
			// The callback is invoked directly with null id and rewards so the state still ends
			// without a collection.
			OnTournamentRewardCollected(null, null);
		}
		
		//Send player stats of the event
		if (_context.Tournament != null && _context.Tournament.Leaderboard != null)
		{
			PeriodicLeaderboard leaderboard = _context.Tournament.Leaderboard;
			
			// The rank is reported one higher than GetCurrentRank returns, e.g. 0 is sent as 1.
			StatManager.Instance.TrackCount("game_actions",
                "wpc_leaderboard",
                "crafting_points_earned", 
                "wrr_points_earned",
				SVTime.UnixTimeStampToDateTime(leaderboard.StartTimestamp).ToString(), 
				(leaderboard.GetCurrentRank(false)+1).ToString(), 
                _context.getCurrentEventPoints());
		}

		// Returns true even while collection is pending, so the coroutine ends after its first
		// pass past the leaderboard wait.
		return true;
	}
	
	private void OnTournamentRewardCollected(string id, List<BaseReward> rolledRewards)
	{
		// Tournament may be null here; the leaderboard is only assigned when it is set.
		if (_context.Tournament != null)
		{
			_context.Tournament.AssignLeaderboard();
		}
		
		// Add history if thresholds are initialized
		if (_context.GetRewardThresholdFromSaveData != null && _context.GetRewardThresholdFromSaveData.Length >= 3)
		{
			_context.AddWeeklyHistory(_context.getCurrentEventPoints(), _context.getTierAttained());
		}

		_machine.Trigger(WeeklyChallengeEventV2Manager.Trigger.EndReward);
	}

	protected override void DoExiting()
	{
		SVGameManager.RequestSaveUserBlob();
		if (_update != null && _context.manager != null)
		{
			_context.manager.StopCoroutine(_update);
		}
		
		WeeklyChallengeEventV2Manager.WeeklyChallengeTournamentContext.OnTournamentCollectionComplete -= OnTournamentRewardCollected;
		// Removing the init handler has no effect if it already removed itself.
		LeaderboardManager.OnLeaderboardsInitialized -= OnLeaderboardsInitialized;
	}
}
