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

    /// <summary>
    /// Whether the feature's tutorial is done in this state; none is by default.
    /// </summary>
    public virtual bool IsTutorialCompleteState
    {
        get { return false; }
    }
}
