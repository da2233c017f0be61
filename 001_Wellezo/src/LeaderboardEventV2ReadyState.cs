/// <summary>
/// Intro tutorial state shown before a leaderboard stage starts. Entering marks the player active,
/// and the quest id comes from the intro FTUE for the current stage index. Finishing the tutorial
/// completes that quest and fires StartLeaderboard.
/// </summary>
public class LeaderboardEventV2ReadyState : EventV2TutorialState<LeaderboardEventV2Manager.Trigger, LeaderboardEventV2Manager.EventContext>
{
  public LeaderboardEventV2ReadyState ()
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

  protected override void DoEntering()
  {
    // Set before base.DoEntering so the player already counts as active while the tutorial starts.
    this._context.ActiveForMe = true;
    base.DoEntering();
    return;
  }

  protected override void EndTutorial()
  {
    SVQuestManager.Instance.CompleteQuestWithId(this.GetFTUEQuestId(), true);
    this._machine.Trigger(LeaderboardEventV2Manager.Trigger.StartLeaderboard);
    return;
  }

  protected override string GetFTUEQuestId()
  {
    string questId = base.GetFTUEQuestId();
    if (this._context != null)
    {
      // The base id only remains when there is no context.
      questId = this._context.GetIntroFtueByIndex(this._context.StageIndex);
    }
    return questId;
  }

  protected override void StartFTUE(string questId)
  {
    if (SVQuestManager.Instance == null)
    {
      return;
    }
    ProtoQuest quest = SVQuestManager.Instance.GetQuest(questId);
    SVQuestManager.Instance.StartQuest(quest, false);
    return;
  }
}
