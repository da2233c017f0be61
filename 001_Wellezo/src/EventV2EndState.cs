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

	/// <summary>Cleans up the event's items, as the Connect4 end does.</summary>
	protected override void DoEntering()
	{
		if (_context.ProtoEventV2 != null)
		{
			CleanUpManager.InitiateCleanUp(_context.ProtoEventV2.CleanupDialog, _context.ProtoEventV2.CleanupDialog, true, null, null, MinCleanUpCoinsAmount);
		}
	}
}
