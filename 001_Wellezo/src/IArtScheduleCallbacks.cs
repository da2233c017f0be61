using UnityEngine;

/// <summary>
/// Interface to allow communication between an ArtSchedule 
/// and it's tableau object.
/// </summary>
public interface IArtScheduleCallbacks
{
	/// <summary>
	/// params lets callers pass any number of extra arguments, including none.
	/// </summary>
	void ArtScheduleActivate (ArtSchedule artSchedule, params object[] parameters);
	void ArtScheduleCleanup ();
}
