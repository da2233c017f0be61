using System;

/// <summary>
/// The farm's entities, loaded in chunks. The farm's entities are not part of this fragment: the
/// game's start reports them loaded once its initializers have run and the save is restored.
/// </summary>
public static class SVEntityChunkManager
{
	/// <summary>Raised once the farm's entities, those added since the save included, are in.</summary>
	public static event Action LoadAddedEntitiesComplete;

	/// <summary>Whether the farm's entities are in.</summary>
	public static bool AllEntitiesLoaded { get; private set; }

	public static void RaiseLoadAddedEntitiesComplete()
	{
		AllEntitiesLoaded = true;
		if (LoadAddedEntitiesComplete != null)
		{
			LoadAddedEntitiesComplete();
		}
	}
}
