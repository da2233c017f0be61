/// <summary>
/// A timed event's closing sequence: the tutorial of its end quest.
/// </summary>
public abstract class EventV2EndSequenceState<TriggerType, ContextType> : EventV2TutorialState<TriggerType, ContextType>
	where ContextType : StateMachineContextBase, IEventTypeV2Context
{
	protected override string GetFTUEQuestId()
	{
		return _context.ProtoEventV2 == null ? null : _context.ProtoEventV2.endFTUEQuestId;
	}
}
