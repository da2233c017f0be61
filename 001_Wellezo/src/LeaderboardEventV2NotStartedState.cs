/// <summary>
/// Initial state of a leaderboard event: activating for all fires the ActivateForAll trigger, and
/// ActiveForMe is read from the context.
/// </summary>
public class LeaderboardEventV2NotStartedState : EventV2NotStartedState<LeaderboardEventV2Manager.Trigger, LeaderboardEventV2Manager.EventContext>
{
  public LeaderboardEventV2NotStartedState ()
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

  protected override void ActivateForAll()
  {
    this._machine.Trigger(LeaderboardEventV2Manager.Trigger.ActivateForAll);
    return;
  }
}
