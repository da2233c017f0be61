/// <summary>
/// The view model of a message-of-the-day card: its data, the dialog it is shown in, and the time
/// left of a limited-time card.
/// </summary>
public class GenericMOTDViewModel : ViewModelBase, IMotdData
{
	private long _shownAt;

	public ProtoMotd MotdData { get; set; }

	public MotdMainDialog MotdMainDialog { get; set; }

	public virtual void Start()
	{
		Initialize(null, null);
	}

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		_shownAt = SVTime.CurrentUnix();
		base.Initialize(parent, models);
	}

	/// <summary>Seconds until a limited-time card runs out since it was shown; 0 for any other card.</summary>
	public float getTimeLeft
	{
		get
		{
			if (MotdData == null || MotdData.limitedTimeSeconds <= 0)
			{
				return 0f;
			}
			return System.Math.Max(0f, SVTime.SecondsUntil(_shownAt + MotdData.limitedTimeSeconds));
		}
	}
}
