/// <summary>
/// A timed event that has ended: it is open to no one.
/// </summary>
public abstract class EventV2EndState<TriggerType, ContextType> : EventV2State<TriggerType, ContextType>
	where ContextType : StateMachineContextBase, IEventTypeV2Context
{
	public override bool IsActiveForMeState
	{
		get { return false; }
	}

	public override bool IsActiveForAllState
	{
		get { return false; }
	}

	public virtual bool IsEventOver
	{
		get { return true; }
	}

	/// <summary>The fewest coins the clean-up of the event's items pays.</summary>
	public virtual int MinCleanUpCoinsAmount
	{
		get { return 0; }
	}
}
