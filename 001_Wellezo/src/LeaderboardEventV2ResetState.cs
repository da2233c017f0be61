/// <summary>
/// Reuses the not-started behavior unchanged under a separate state type.
/// </summary>
public class LeaderboardEventV2ResetState : LeaderboardEventV2NotStartedState
{
  public LeaderboardEventV2ResetState ()
  {
    return;
  }
}
