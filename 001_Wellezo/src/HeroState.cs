/// <summary>
/// Hero states with IDLE explicitly 0, followed by BUSY, EXPIRED, DISPATCHED and SAD.
/// </summary>
public enum HeroState
{
    IDLE = 0,
    BUSY,
    EXPIRED,
    DISPATCHED,
    SAD
}
