/// <summary>
/// A scheduled live event at run time, handed to its tableau's IArtSchedule and
/// IArtScheduleCallbacks so that one implementation can tell the schedules it serves apart.
/// </summary>
public class ArtSchedule
{
	public ArtSchedule(ProtoArtSchedule data)
	{
		Data = data;
	}

	/// <summary>The schedule's data: its time window, requirements and art.</summary>
	public ProtoArtSchedule Data { get; private set; }
}
