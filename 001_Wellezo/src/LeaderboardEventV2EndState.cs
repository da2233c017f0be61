/*
 * Final state of a leaderboard event. It always reports the event as over and sets a minimum
 * clean-up coin amount of 1000. On entry it clears ActiveForMe after running the base entry logic.
 */
using System.Collections.Generic;


public class LeaderboardEventV2EndState : EventV2EndState<LeaderboardEventV2Manager.Trigger, LeaderboardEventV2Manager.EventContext>
{
  public LeaderboardEventV2EndState ()
  {
    return;
  }

  public override bool IsEventOver
  {
    get
    {
      return true;
    }
  }

  public override int MinCleanUpCoinsAmount
  {
    get
    {
      return 1000;
    }
  }

  public override bool IsActiveForMeState
  {
    get
    {
      return this._context.ActiveForMe;
    }
  }

  protected override void DoEntering()
  {
    base.DoEntering();
    List<LeaderboardStage> stages = LeaderboardStagesManager.Instance.GetLeaderboardStages();
    if (stages != null)
    {
      foreach (LeaderboardStage stage in stages)
      {
        ProtoLeaderboardRewardTier rewardTier = stage.GetRewardTierByRank(stage.rank);
        if (rewardTier != null && rewardTier.tierId == "gold")
        {
          break;
        }
      }
    }
    // Cleared after base.DoEntering, so the base logic still sees the player as active while it
    // runs.
    this._context.ActiveForMe = false;
    return;
  }
}
