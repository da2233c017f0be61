/*
 * Runs a live weekly challenge. On entry it schedules two local notifications, records reward
 * thresholds for a new challenge, and subscribes to periodic, resource and leaderboard events.
 * Every 3 seconds CheckChallengeProgress compares a never-decreasing clock against
 * ChallengeEndTimestamp. It fires EndChallenge once the tournament's final scores are in and no
 * dialog is open. Until leaderboards are initialized, _isWaitingForLeaderboard blocks ending and
 * IsTimeForRewarding. The initialization handler then clears it, reschedules notifications and
 * reruns the progress check.
 */
using Legacy.Wellezo.Dravalin;
using Legacy.Wellezo.Dravalin.ZLocalization;
using UnityEngine;

public class WeeklyChallengeEventV2ActiveState : EventV2State<WeeklyChallengeEventV2Manager.Trigger, WeeklyChallengeEventV2Manager.EventContext> 
{
	/// <summary>
	/// Set when entry finds the leaderboard manager missing or not initialized; cleared only by
	/// LeaderboardManager_OnLeaderboardsInitialized.
	/// </summary>
	private bool _isWaitingForLeaderboard = false;

	private const string kNotifStart = "WRR_Start";
	private const string kNotifAlmostEnd = "WRR_Almost_Over";
	/// <summary>
	/// Offset before ChallengeEndTimestamp at which the almost-over notification fires.
	/// </summary>
	private const int kHoursUntilOver = 24;

	public override bool IsActiveForMeState { get { return true; } }
	public override bool IsActiveForAllState { get { return true; } }
	
	protected override void DoEnteringFromStorage()
	{
		DoEnteringInternal();
	}
	
	protected override void DoEntering()
	{
		DoEnteringInternal();
		// Only a fresh entry, not a restore from storage, tracks the start milestone.
		StatManager.Instance.TrackMilestone("WPC_Start", "1");
	}

	private void DoEnteringInternal()
	{
		// The not-started and active-for-me states set -1 when a new challenge begins, so
		// thresholds are saved and reported once per challenge rather than on every restore.
		if (_context.ChallengeStartTimestamp == -1)
		{
			_context.SetRewardThresholdSaveData();
			StatsForTierPointThresholds();
		}
		
		ScheduleNotifications();

		// Subscribed before the first progress check, which may end the challenge and leave this
		// state at once; leaving unsubscribes them.
		SVGameNotifications.PeriodicUpdate3Sec               += CheckChallengeProgress;
		SVEngineNotifications.ResourceChanged                += SVEngineNotifications_ResourceChanged;
		LeaderboardManager.OnLeaderboardScoresUpdated        += LeaderboardManager_OnLeaderboardUpdated;
		LeaderboardManager.OnLeaderboardUnlocked             += LeaderboardManager_OnLeaderboardUpdated;
		LeaderboardManager.OnLeaderboardStarted              += LeaderboardManager_OnLeaderboardStarted;

		// When the manager is already initialized, the handler runs at once, which clears the
		// waiting flag and runs the first progress check.
		if (LeaderboardManager.Instance != null && LeaderboardManager.Instance.IsInitialized)
		{
			LeaderboardManager_OnLeaderboardsInitialized();
		}
		else
		{
			_isWaitingForLeaderboard = true;
			LeaderboardManager.OnLeaderboardsInitialized += LeaderboardManager_OnLeaderboardsInitialized;
		}
	}
	
	private void ScheduleNotifications()
	{
		// Both ids are removed before being set again, since this runs on entry and again once
		// leaderboards initialize.
		LocalNotificationManager.Instance.RemoveLocalNotification(kNotifAlmostEnd);
		LocalNotificationManager.Instance.RemoveLocalNotification(kNotifStart);

		// Notification when the Weekly Resource Rally starts.
		string message;
		string iconImage;
		// English locales get a plain notification; any other locale gets the body-only rich type.
		LocalNotif.RichNotifType notifType = WellezoConstants.LocaleCode.StartsWith("en") ? LocalNotif.RichNotifType.NOT_RICH : LocalNotif.RichNotifType.ONLY_BODY;
		message   = ZLoc.T("App", kNotifStart);
		iconImage = kNotifStart;
		LocalNotif localNotif = new LocalNotif(
			kNotifStart,
			2,
			message,
			_context.ChallengeEndTimestamp,
			iconImage,
			iconImage,
			notifType,
			notifType,
			"timer_feature_ready",
			"weekly_challenge");
		LocalNotificationManager.Instance.SetLocalNotification(localNotif);

		// Notification when the Weekly Resource Rally is about to end.
		long notifTimestamp = _context.ChallengeEndTimestamp - kHoursUntilOver*SVTime.kSecondsInHour;
		message   = ZLoc.T("App", kNotifAlmostEnd);
		iconImage = kNotifAlmostEnd;
		localNotif = new LocalNotif(
			kNotifAlmostEnd,
			2,
			message,
			notifTimestamp,
			iconImage,
			iconImage,
			notifType,
			notifType,
			"timer_expiring",
			"weekly_challenge");
		LocalNotificationManager.Instance.SetLocalNotification(localNotif);
	}

	private void StatsForTierPointThresholds()
	{
		int[] thresholds = _context.GetRewardThresholdFromSaveData;
		if (thresholds != null)
		{
			// Joins the thresholds with a trailing separator, e.g. {100, 250, 500} gives
			// "100;250;500;".
			string thresholdStr = string.Empty;
			for (int iter = 0; iter < thresholds.Length; ++iter)
			{
				thresholdStr += thresholds[iter] + ";";
			}
			StatManager.Instance.TrackCount("game_actions","wpc", "tier_points", thresholdStr, 1);
		}
	}
	
	private void OnQuestEvent(string questId, SVQuestEventType type){}
	
	void CheckChallengeProgress()
	{
		// The stored last timestamp only moves forward, so the check uses the latest time ever
		// seen: if the clock reads 900 after 1000 was stored, 1000 is used.
		long currentTime = SVTime.CurrentUnix();
		if (_context.ChallengeLastTimestamp < currentTime)
		{
			_context.ChallengeLastTimestamp = currentTime;
		}
		else 
		{
			currentTime = _context.ChallengeLastTimestamp;
		}
		
		// The stored timestamp is still advanced above before this early return.
		if (_isWaitingForLeaderboard)
		{
			return;
		}
		
		// Ending needs both the time past the end and ReadyForRewardFlow; while either fails, the
		// next 3-second tick tries again.
		if (currentTime > _context.ChallengeEndTimestamp && ReadyForRewardFlow())
		{
			// Incremented before tracking so the stat name carries the new count, e.g.
			// wpc_completed_3 for the third completion.
			_context.TotalCompletions += 1;
			StatManager.Instance.TrackCount("game_stats",
				"wpc_completion",
				"wpc_completed_" + _context.TotalCompletions,
				1);

			_machine.Trigger(WeeklyChallengeEventV2Manager.Trigger.EndChallenge);
		}

		// Runs on every tick, including the one that fired EndChallenge.
		if (_context.Tournament != null)
		{
			_context.Tournament.TryScheduleNotifications();
			_context.Tournament.CheckInitialize();
		}
	}

	/// <summary>
	/// Returns true only when a tournament with a leaderboard needs payout, its final scores are
	/// fetched and no dialog is open; otherwise the challenge does not end from here.
	/// </summary>
	private bool ReadyForRewardFlow()
	{
		if (_context.Tournament != null
			&& _context.Tournament.Leaderboard != null
			&& _context.Tournament.NeedsPayout)
		{
			// make sure we have actual final scores fetched from server before continuing
			if ( _context.Tournament.NeedFinalScores() )
			{
				// Requests the scores and returns false; a later tick rechecks NeedFinalScores.
				_context.Tournament.GetFinalScores();
				return false;
			}
			else
			{
				// do not show reward flow atop of other stuff
				if (SVUIManager.Instance.AnyOpenDialogs())
				{
					return false;
				}
				
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Uses the same forward-only clock as CheckChallengeProgress, but logs an error when the
	/// stored time is ahead of the device clock. It does not wait for payout readiness or dialogs.
	/// </summary>
	public bool IsTimeForRewarding()
	{
		long currentTime = SVTime.CurrentUnix();
		if (_context.ChallengeLastTimestamp < currentTime)
		{
			_context.ChallengeLastTimestamp = currentTime;
		}
		else 
		{
			if (_context.ChallengeLastTimestamp > currentTime)
			{
				SVDebugLog.SplunkLogError(
					"WeeklyChallengeEventV2ActiveState.IsTimeForRewarding " +
					"ChallengeLastTimestamp=" + _context.ChallengeLastTimestamp +
					" > currentTime=" + currentTime +
					" -- time cheated backwards?", string.Empty, string.Empty, SVDebugLog.SplunkSampleId.Default );
			}
			currentTime = _context.ChallengeLastTimestamp;
		}

		// It's time for rewarding!
		if (!_isWaitingForLeaderboard && currentTime > _context.ChallengeEndTimestamp)
			return true;
		
		return false;
	}

	private void SVEngineNotifications_ResourceChanged(string inventoryName, string itemName, int amount, int delta, bool updateHud = true)
	{
		// Only changes to the item configured as event points update the tournament score and
		// weekly max, and only while the tournament is active.
		if (_context.Tournament != null && _context.Tournament.IsActive && _context.ProtoWeeklyChallengeEvent.eventPointsItemId == itemName)
		{
			_context.Tournament.CurrentScore = _context.getCurrentEventPoints();
			_context.AddWeeklyMaxHistory(_context.getCurrentEventPoints());
		}
	}

	private void LeaderboardManager_OnLeaderboardUpdated(string id, AbstractLeaderboard leaderboard)
	{
		// Events for other leaderboards are ignored by reference comparison.
		if (_context.Tournament != null && _context.Tournament.Leaderboard == leaderboard)
		{
			_context.Tournament.ScheduleNotifications();
		}
	}
	
	private void LeaderboardManager_OnLeaderboardStarted(string id, AbstractLeaderboard leaderboard)
	{
		if (_context.Tournament != null && _context.Tournament.Leaderboard == leaderboard)
		{
			ToasterHelper.ShowInfoToaster( ZLoc.T2("Dialogs", "WeeklyChallenge_GEM_Info_Tournament_Started"), 2.0f);
		}
	}

	private void LeaderboardManager_OnLeaderboardsInitialized()
	{
		// Unsubscribes itself so it runs once per wait.
		LeaderboardManager.OnLeaderboardsInitialized -= LeaderboardManager_OnLeaderboardsInitialized;
		_isWaitingForLeaderboard = false;

		ScheduleNotifications();
		
		// Do another check now that the leaderboards have been initialized to ensure we activate the Tournament quest.
		CheckChallengeProgress();
	}

	protected override void DoExiting()
	{
		// Removes every subscription added on entry, including the initialization handler if
		// leaderboards never became ready.
		SVGameNotifications.PeriodicUpdate3Sec -=CheckChallengeProgress;
		SVEngineNotifications.ResourceChanged                     -= SVEngineNotifications_ResourceChanged;
		LeaderboardManager.OnLeaderboardsInitialized              -= LeaderboardManager_OnLeaderboardsInitialized;
		LeaderboardManager.OnLeaderboardScoresUpdated             -= LeaderboardManager_OnLeaderboardUpdated;
		LeaderboardManager.OnLeaderboardUnlocked                  -= LeaderboardManager_OnLeaderboardUpdated;
		LeaderboardManager.OnLeaderboardStarted                   -= LeaderboardManager_OnLeaderboardStarted;
	}
}
