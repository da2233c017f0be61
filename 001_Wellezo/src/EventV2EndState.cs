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
}
