using System;

/// <summary>
/// The farm's entities, loaded in chunks. SVEntitiesManager reports them loaded once it has placed
/// them at the game's start.
/// </summary>
public static class SVEntityChunkManager
{
	/// <summary>Raised once the farm's entities, those added since the save included, are in.</summary>
	public static event Action LoadAddedEntitiesComplete;

	public static void RaiseLoadAddedEntitiesComplete()
	{
		if (LoadAddedEntitiesComplete != null)
		{
			LoadAddedEntitiesComplete();
		}
	}
}
