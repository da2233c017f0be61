/// <summary>
/// The base of a timed event's message-of-the-day cards, initialized with the event's context of
/// type T.
/// </summary>
public class EventV2_MOTDViewModel<T> : ViewModelBase where T : class
{
	protected T _eventContext;

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		if (models != null && models.Length > 0 && models[0] is T)
		{
			_eventContext = models[0] as T;
		}
	}
}
