/*
 * Waiting state between leaderboard stages. FindChallengeIndex runs on entry and every three
 * seconds. When no dialogs are queued, it either ends the event because no stage remains, or
 * raises the static OnStageReadyToStart with the next stage index once that stage can start.
 * StartStage re-checks that stage, stores it and its personal goal tier value in the context, and
 * fires ReadyToStart. The periodic subscription is added in both entry paths and removed in
 * DoExiting.
 */
using System;


public class LeaderboardEventV2CoolDownState : EventV2State<LeaderboardEventV2Manager.Trigger, LeaderboardEventV2Manager.EventContext>
{
  public LeaderboardEventV2CoolDownState ()
  {
    return;
  }

  /// <summary>
  /// Static, so every subscriber hears about every instance's stage; handlers receive the next
  /// stage index.
  /// </summary>
  public static event Action<int> OnStageReadyToStart;

  public void RaiseStageReadyToStart(int stageIndex)
  {
    if (LeaderboardEventV2CoolDownState.OnStageReadyToStart != null)
    {
      LeaderboardEventV2CoolDownState.OnStageReadyToStart(stageIndex);
    }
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

  public override bool IsTutorialCompleteState
  {
    get
    {
      return false;
    }
  }

  protected override void DoEnteringFromStorage()
  {
    this.Log("DoEnteringFromStorage()\tChallengeIndex = " + this._context.StageIndex);
    SVGameNotifications.PeriodicUpdate3Sec += new Action(this.FindChallengeIndex);
    this.FindChallengeIndex();
    return;
  }

  protected override void DoEntering()
  {
    this.Log("DoEntering()\tChallengeIndex = " + this._context.StageIndex);
    SVGameNotifications.PeriodicUpdate3Sec += new Action(this.FindChallengeIndex);
    this.FindChallengeIndex();
    StatManager.Instance.TrackMilestone("event_started_cooldown_" + this._context.ProtoEventV2.id, "1");
    return;
  }

  protected override void DoExiting()
  {
    this.Log("DoExiting()\tChallengeIndex = " + this._context.StageIndex);
    SVGameNotifications.PeriodicUpdate3Sec -= new Action(this.FindChallengeIndex);
    return;
  }

  private void FindChallengeIndex()
  {
    // Does nothing while any dialog is queued; the periodic tick retries later.
    if (!DialogManager.Instance.AnyQueuedDialogs())
    {
      ProtoLeaderboardEventV2 leaderboardEvent = this._context.ProtoEventV2 as ProtoLeaderboardEventV2;
      // Without leaderboard stages the check stops silently and retries on the next tick.
      if (leaderboardEvent == null || leaderboardEvent.leaderboardStages == null)
      {
        return;
      }
      if (!this._context.HasNextStage())
      {
        // -1 marks that there is no current stage before the event ends.
        this._context.StageIndex = -1;
        this._machine.Trigger(LeaderboardEventV2Manager.Trigger.EndEvent);
      }
      else
      {
        int nextStageIndex = this._context.GetNextStageIndex();
        if (this._context.CanStartStageByIndex(nextStageIndex))
        {
          this.RaiseStageReadyToStart(nextStageIndex);
        }
      }
    }
    else
    {
      return;
    }
  }

  public void StartStage()
  {
    if (this._context == null)
    {
      return;
    }
    // Recomputes the index instead of trusting the raised value, so a stale call does nothing
    // unless the stage can still start.
    int nextStageIndex = this._context.GetNextStageIndex();
    if (this._context.CanStartStageByIndex(nextStageIndex))
    {
      StatManager.Instance.TrackMilestone("event_completed_cooldown_" + this._context.ProtoEventV2.id, "1");
      this._context.StageIndex = nextStageIndex;
      this._context.PersonalGoalTierValue[nextStageIndex] = this._context.PersonalGoaltierValueByStage(nextStageIndex);
      this._machine.Trigger(LeaderboardEventV2Manager.Trigger.ReadyToStart);
    }
    return;
  }
}
