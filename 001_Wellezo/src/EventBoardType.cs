/// <summary>
/// Event board kinds; INVALID is -1, and the board kinds are valued 0 to 2.
/// </summary>
public enum EventBoardType
{
    INVALID = -1,
    BONUS = 0,
    GOAL = 1,
    BOOSTED_GOAL = 2
}
