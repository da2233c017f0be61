/// <summary>
/// The base of a timed event's message-of-the-day cards, initialized with the event's context of
/// type T: by the code that opens it, or, as a card of the MOTD dialog, with the context of the
/// event that its card data names.
/// </summary>
public class EventV2_MOTDViewModel<T> : ViewModelBase, IMotdData where T : class
{
	protected T _eventContext;

	private ProtoMotd _motdData;

	public ProtoMotd MotdData
	{
		get { return _motdData; }
		set
		{
			_motdData = value;
			Initialize(null, value == null ? null : StateMachineManager.GetContext(value.cardDataProtoId));
		}
	}

	public MotdMainDialog MotdMainDialog { get; set; }

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		if (models != null && models.Length > 0 && models[0] is T)
		{
			_eventContext = models[0] as T;
		}
	}
}
