using UnityEngine;

/// <summary>
/// Interface to allow communication between an ArtSchedule and its tableau's heros.
/// </summary>
public interface IArtScheduleGroupRespawnCallbacks
{
	/// <summary>
	/// Unlike IArtSchedule.AllowDespawn, this takes no ArtSchedule argument.
	/// </summary>
	bool AllowDespawn ();
}
