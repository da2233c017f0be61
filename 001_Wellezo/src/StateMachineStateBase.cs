using Solid.State;

public abstract class StateMachineStateBase
{
    /// <summary>
    /// Name used where no state is defined.
    /// </summary>
    public const string UNDEFINED_STATE = "UNDEFINED_STATE";

    public abstract bool IsActiveForMeState
    {
        get;
    }

    public abstract bool IsActiveForAllState
    {
        get;
    }
}
