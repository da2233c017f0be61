// Enumeration of the possible states a critter can take
public enum CritterState
{
    /// <summary>
    /// EUTimerNotYetBegun is last (2); the default value is EUTimerBegan, not it.
    /// </summary>
    EUTimerBegan,
    EUTimerComplete,
    EUTimerNotYetBegun
}
