/// <summary>
/// Runs the end-of-event tutorial quest named by the proto's endFTUEQuestId. When the tutorial
/// finishes, it completes that quest, clears the stage index to -1 and fires EndEvent. Entry
/// behavior comes entirely from the tutorial base state.
/// </summary>
public class LeaderboardEventV2EndSequenceState : EventV2TutorialState<LeaderboardEventV2Manager.Trigger, LeaderboardEventV2Manager.EventContext>
{
  public LeaderboardEventV2EndSequenceState ()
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

  protected override void DoEnteringFromStorage()
  {
    base.DoEnteringFromStorage();
    return;
  }

  protected override void DoEntering()
  {
    base.DoEntering();
    return;
  }

  protected override string GetFTUEQuestId()
  {
    // Stays null when the context or proto is missing.
    string questId = null;
    if (this._context != null && this._context.ProtoEventV2 != null)
    {
      questId = this._context.ProtoEventV2.endFTUEQuestId;
    }
    return questId;
  }

  protected override void EndTutorial()
  {
    SVQuestManager.Instance.CompleteQuestWithId(this._context.ProtoEventV2.endFTUEQuestId, true);
    this._context.StageIndex = -1;
    this._machine.Trigger(LeaderboardEventV2Manager.Trigger.EndEvent);
    return;
  }
}
