/*
 * Pays out the ratings rewards after a challenge. Entry raises the static OnEnterRewardState event
 * and waits for the manager's OnRewardCollected. That callback starts a coroutine on the context's
 * manager, which retries once per second until leaderboards are initialized. It then grants
 * ratings rewards and fires EndReward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Legacy.Wellezo.Dravalin.ZLocalization;

public class WeeklyChallengeEventV2RewardState : EventV2State<WeeklyChallengeEventV2Manager.Trigger, WeeklyChallengeEventV2Manager.EventContext>
{
	public static event Action OnEnterRewardState;
	public void RaiseEnterRewardState()
	{
		if (OnEnterRewardState != null)
		{
			OnEnterRewardState();
		}
	}

	private bool _isWaitingForLeaderboard = false;
	private Coroutine _update;
	
	public override bool IsActiveForMeState { get { return true; } }
	public override bool IsActiveForAllState { get { return true; } }
	
	/// <summary>
	/// A restore from storage repeats full entry, so OnEnterRewardState is raised again.
	/// </summary>
	protected override void DoEnteringFromStorage()
	{
		DoEntering();
	}
	
	protected override void DoEntering()
	{
		RaiseEnterRewardState();
		WeeklyChallengeEventV2Manager.OnRewardCollected += OnRatingRewardCollected;
	}
	
	private void OnRatingRewardCollected(List<KeyValuePair<string, int>> rewards)
	{
		// The wait flag is set only when the leaderboard manager is missing or not initialized;
		// the coroutine starts either way.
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
		while (!TryGrantRatingsRewardsFlow())
		{
			yield return new WaitForSeconds(1.0f);
		}
	}

	private bool TryGrantRatingsRewardsFlow()
	{
		if (_isWaitingForLeaderboard)
			return false;

		_context.GrantRatingsRewards();
		_machine.Trigger(WeeklyChallengeEventV2Manager.Trigger.EndReward);

		return true;
	}
		
	protected override void DoExiting()
	{
		// The coroutine is stopped only if it was started and the manager is still present.
		SVGameManager.RequestSaveUserBlob();
		if (_update != null && _context.manager != null)
		{
			_context.manager.StopCoroutine(_update);
		}
			
		WeeklyChallengeEventV2Manager.OnRewardCollected -= OnRatingRewardCollected;

	}
}
