using System;

/// <summary>
/// The farm's entities, loaded in chunks. SVEntitiesManager reports them loaded once it has placed
/// them at the game's start.
/// </summary>
public static class SVEntityChunkManager
{
	/// <summary>Raised once the farm's entities, those added since the save included, are in.</summary>
	public static event Action LoadAddedEntitiesComplete;

	/// <summary>Raised after LoadAddedEntitiesComplete, once its listeners have run.</summary>
	public static event Action LoadAddedEntitiesCompleteLate;

	/// <summary>Whether the farm's entities are in.</summary>
	public static bool AllEntitiesLoaded { get; private set; }

	public static void RaiseLoadAddedEntitiesComplete()
	{
		AllEntitiesLoaded = true;
		if (LoadAddedEntitiesComplete != null)
		{
			LoadAddedEntitiesComplete();
		}
		if (LoadAddedEntitiesCompleteLate != null)
		{
			LoadAddedEntitiesCompleteLate();
		}
	}
}
