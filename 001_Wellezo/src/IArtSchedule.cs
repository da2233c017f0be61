/// <summary>
/// Interface that dictates the method that defines an art schedule's behavior.
/// Activate() should specify how an art schedule should create is corresponding tableau,
/// which includes creating Entities, VFX, SFX, and dialogs.
/// Activate() shoudl be called after the tableau's heros have spawned.
/// </summary>
public interface IArtSchedule
{
	/// <summary>
	/// isReactivating marks a repeat activation rather than the first one.
	/// </summary>
	void Activate(ArtSchedule artSchedule, bool isReactivating);
	void Deactivate(ArtSchedule artSchedule);
	void Cleanup (ArtSchedule artSchedule);
	/// <summary>
	/// Each member takes the ArtSchedule, so one implementation can serve many schedules.
	/// </summary>
	bool AllowDespawn (ArtSchedule artSchedule);
}
