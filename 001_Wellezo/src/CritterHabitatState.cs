// Enumeration of the possible states a critter habitat can take
public enum CritterHabitatState
{
    /// <summary>
    /// Idle is 0 and is therefore the default value for this state.
    /// </summary>
    Idle,
    Active,
    Done
}
