/*
 * Holds a leaderboard event once it is active for every player but before the local player has
 * started it. Entering registers handlers, including StartEventIfEligible on the
 * PeriodicUpdate3Sec notification. A restore from storage also checks eligibility at once, while a
 * fresh entry waits for the first tick. Exiting removes the same handler, so entries and exits
 * must stay paired to avoid duplicate subscriptions.
 */
using System;


public class LeaderboardEventV2ActiveForAllState : EventV2ActiveForAllState<LeaderboardEventV2Manager.Trigger, LeaderboardEventV2Manager.EventContext>
{
  public LeaderboardEventV2ActiveForAllState ()
  {
    return;
  }

  public override bool IsActiveForMeState
  {
    get
    {
      return false;
    }
  }

  public override bool IsActiveForAllState
  {
    get
    {
      // A stripped event reports not active for all; a null context or proto counts as active.
      if (this._context != null && this._context.ProtoEventV2 != null && this._context.ProtoEventV2.state.Equals(ProtoEventV2State.Stripped))
      {
        return false;
      }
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
    Log("DoEnteringFromStorage()");
    this.RegisterHandlers();
    this.StartEventIfEligible();
    return;
  }

  protected override void DoEntering()
  {
    Log("DoEntering()");
    this.RegisterHandlers();
    return;
  }

  protected override void DoExiting()
  {
    this.UnregisterHandlers();
    return;
  }

  protected override void RegisterHandlers()
  {
    base.RegisterHandlers();
    SVGameNotifications.PeriodicUpdate3Sec += new Action(this.StartEventIfEligible);
    return;
  }

  protected override void UnregisterHandlers()
  {
    base.UnregisterHandlers();
    SVGameNotifications.PeriodicUpdate3Sec -= new Action(this.StartEventIfEligible);
    return;
  }

  protected override void OnStartEvent()
  {
    base.OnStartEvent();
    this._machine.Trigger(LeaderboardEventV2Manager.Trigger.StartEvent);
    StatManager.Instance.TrackMilestone("event_started_" + this._context.ProtoEventV2.id, "1");
    return;
  }

  public override void StartEventIfEligible()
  {
    // An expiring event is ended here rather than started, both on restore and on each periodic
    // tick.
    if (this._manager != null && this._manager.IsEventExpiring())
    {
      this._machine.Trigger(LeaderboardEventV2Manager.Trigger.EndEvent);
      return;
    }
    base.StartEventIfEligible();
    return;
  }
}
