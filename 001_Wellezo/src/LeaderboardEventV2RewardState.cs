/*
 * Shows a finished leaderboard stage's results and grants its rewards. On entry it refreshes the
 * current stage data and subscribes GetFinalRewards to the three-second tick. Each tick syncs the
 * final score until it is confirmed, then checks the rank and asks for the cardinality; a
 * successful, non-empty answer opens the reward dialog. Closing that dialog, or failing to open
 * it, fires EndLeaderboard. On exit, rewards not yet granted are spawned at screen center, the
 * reward NPC's expiry is set and completion stats are recorded, before the tick handler is
 * removed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class LeaderboardEventV2RewardState : EventV2State<LeaderboardEventV2Manager.Trigger, LeaderboardEventV2Manager.EventContext>
{
  /// <summary>
  /// Keeps the reward dialog from opening twice; it is reset on every entry and set once a dialog
  /// is opened.
  /// </summary>
  private bool _isDialogOpen;

  public LeaderboardEventV2RewardState ()
  {
    return;
  }

  public override bool IsActiveForMeState
  {
    get
    {
      return this._context.ActiveForMe;
    }
  }

  public override bool IsActiveForAllState
  {
    get
    {
      return true;
    }
  }

  protected override void DoEnteringFromStorage()
  {
    this.Log("DoEnteringFromStorage()\tChallengeIndex = " + this._context.StageIndex);
    if (this._context != null && this._context.CurrentStageData != null)
    {
      this._context.CurrentStageData.UpdateNow();
    }
    SVGameNotifications.PeriodicUpdate3Sec += new Action(this.GetFinalRewards);
    this._isDialogOpen = false;
    return;
  }

  protected override void DoEntering()
  {
    this.Log("DoEntering()\tChallengeIndex = " + this._context.StageIndex);
    if (this._context != null && this._context.CurrentStageData != null)
    {
      this._context.CurrentStageData.UpdateNow();
    }
    SVGameNotifications.PeriodicUpdate3Sec += new Action(this.GetFinalRewards);
    this._isDialogOpen = false;
    return;
  }

  protected void GetFinalRewards()
  {
    // Waits while a dialog is already open or an FTUE runs; the next tick retries.
    if (this._isDialogOpen || FTUEManager.IsFTUEActive())
    {
      return;
    }
    if (this._context != null && this._context.CurrentStageData != null)
    {
      // Until the final score is synced, each tick expires cached data and forces a sync, then
      // returns; a missing leaderboard object only logs and keeps retrying.
      if (!this._context.CurrentStageData.finalScoreSynced)
      {
        if (this._context.CurrentStageData.HasLeaderboardObject())
        {
          this._context.CurrentStageData.ExpireCachedData();
          this._context.CurrentStageData.SyncScore(true, null, true);
        }
        else
        {
          SVDebugLog.SplunkLogError("LeaderboardEventV2RewardState.GetFinalRewards finalScoreSynced=false leaderboardObject=null NOT SHOWING REWARDS (will keep retrying)", string.Empty, string.Empty, SVDebugLog.SplunkSampleId.Default);
        }
        return;
      }
      int rank = this._context.CurrentStageData.rank;
      // A negative rank clears the synced flag so the next tick syncs again.
      if (rank >= 0)
      {
        if (LeaderboardEventV2Manager.Instance.isOptExperimentActive() && rank == 0)
        {
          LeaderboardEventV2Manager.Instance.DoStatsForBoard();
        }
        // When the tier for rank differs from the tier for rank - 1, for example rank 5 in one
        // tier and rank 4 in another, the player's stored rank is decremented by one.
        if (rank > 0)
        {
          LeaderboardStage stage = this._context.CurrentStageData;
          ProtoLeaderboardRewardTier rewardTier = stage.GetRewardTierByRank(rank);
          ProtoLeaderboardRewardTier previousRewardTier = stage.GetRewardTierByRank(rank - 1);
          if (stage.HasLeaderboardObject() && rewardTier != null && previousRewardTier != null && previousRewardTier != rewardTier)
          {
            Legacy.Wellezo.Dravalin.LeaderboardsV2Model.LeaderboardPlayerData playerData = stage.GetPlayerData();
            if (playerData != null)
            {
              playerData.Rank--;
            }
          }
        }
        Action<bool, int> onCardinality = null;
        // Runs when the cardinality lookup answers; the _isDialogOpen check keeps a late answer
        // from opening a second dialog.
        onCardinality = delegate(bool success, int count)
        {
          if (success && count > 0 && !this._isDialogOpen)
          {
            this.OpenRewardDialog();
          }
          return;
        };
        this._context.CurrentStageData.GetCardinality(onCardinality);
      }
      else
      {
        this._context.CurrentStageData.finalScoreSynced = false;
        SVDebugLog.SplunkLogError("LeaderboardEventV2RewardState.GetFinalRewards finalScoreSynced=true rank=" + rank + " < 0 NOT SHOWING REWARDS (will keep retrying)", string.Empty, string.Empty, SVDebugLog.SplunkSampleId.Default);
      }
    }
    else
    {
      return;
    }
  }

  protected void OpenRewardDialog()
  {
    if (this._context != null && this._context.ProtoEventV2 != null)
    {
      // Falls back to the live rank and cardinality when the final values are unset or invalid,
      // and logs the values used.
      if (this._context.CurrentStageData.finalRank < 0 || this._context.CurrentStageData.finalCardinality <= 0)
      {
        this._context.CurrentStageData.finalRank = this._context.CurrentStageData.rank;
        this._context.CurrentStageData.finalCardinality = this._context.CurrentStageData.cardinality;
        SVDebugLog.SplunkLogError("LeaderboardEventV2RewardState.OpenRewardDialog set finalRank=" + this._context.CurrentStageData.finalRank + " finalCardinality=" + this._context.CurrentStageData.finalCardinality, string.Empty, string.Empty, SVDebugLog.SplunkSampleId.Default);
      }
      string dialogName = this._context.ProtoEventV2.RewardDialog;
      GameObject dialog = SVUIManager.Instance.OpenDialogByName(dialogName);
      LeaderboardEventV2_RewardDialogViewModel viewModel = (dialog != null) ? dialog.GetComponent<LeaderboardEventV2_RewardDialogViewModel>() : null;
      // Without the expected view model the state ends at once instead of waiting for a dialog
      // callback.
      if (viewModel != null)
      {
        viewModel.Setup(this._context.CurrentStageData, delegate
        {
          this._machine.Trigger(LeaderboardEventV2Manager.Trigger.EndLeaderboard);
        });
      }
      else
      {
        this._machine.Trigger(LeaderboardEventV2Manager.Trigger.EndLeaderboard);
      }
      this._isDialogOpen = true;
    }
    else
    {
      this._machine.Trigger(LeaderboardEventV2Manager.Trigger.EndLeaderboard);
    }
    return;
  }

  protected override void DoExiting()
  {
    this.Log("DoExiting()\tChallengeIndex = " + this._context.StageIndex);
    // Rewards are spawned here only if the stage is not yet rewarded and a UI camera exists to
    // place them.
    if (this._context != null && this._context.CurrentStageData != null && this._context.ProtoEventV2 is ProtoLeaderboardEventV2 && !this._context.CurrentStageData.isRewarded && UICamera.mainCamera != null)
    {
      // Viewport (0.5, 0.5) is the screen center, placed 10 units in front of the camera.
      Vector3 spawnPosition = UICamera.mainCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 10.0f));
      List<BaseReward> rewards = this._context.CurrentStageData.SpawnReward(spawnPosition, string.Empty);
      if (HeroManager.Instance != null)
      {
        HeroBehavior hero = HeroManager.Instance.GetHero(this._context.ProtoEventV2.id + "_NPC_Reward");
        if (hero != null)
        {
          // Expiry is the event's end time plus the reward guide days chosen by the opt
          // experiment.
          hero.ExpirationTime = EventV2Manager.getEventV2EndTime(this._context.ProtoEventV2.id) + LeaderboardEventV2Manager.getRewardGuideDays(LeaderboardEventV2Manager.Instance.leaderBoardOptExperiment(), this._context.ProtoEventV2.id);
          hero.RefreshDynamicFields();
          SVGameManager.RequestSaveUserBlob();
        }
      }
      LeaderboardEventV2StatsManager.UpdateStageCompletionStats(this._context);
    }
    SVGameNotifications.PeriodicUpdate3Sec -= new Action(this.GetFinalRewards);
    return;
  }
}
