/// <summary>
/// The base of a timed event's view models that show something of the event: the event's context
/// is the first of the models that is one.
/// </summary>
public class EventV2_ContextViewModel : ViewModelBase
{
	protected IEventTypeV2Context _eventContext;

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		foreach (object model in models)
		{
			if (model is IEventTypeV2Context)
			{
				_eventContext = model as IEventTypeV2Context;
				break;
			}
		}
	}
}
