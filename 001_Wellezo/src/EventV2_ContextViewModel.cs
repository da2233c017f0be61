/// <summary>
/// The base of a timed event's view models that show something of the event: the event's context
/// is the first of the models that is one. OpenMainDialog opens the event's main dialog.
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

	public IEventTypeV2Context getEventContext
	{
		get { return _eventContext; }
	}

	public string getEventId
	{
		get { return _eventContext == null ? string.Empty : _eventContext.ID; }
	}

	/// <summary>Opens the event's main dialog (its data's GemDialog) on the event.</summary>
	public void OpenMainDialog()
	{
		if (_eventContext != null && _eventContext.manager != null)
		{
			_eventContext.manager.OpenEventDialog<EventV2_GEM_MainViewModel>(_eventContext.ProtoEventV2.GemDialog);
		}
	}
}
