/// <summary>
/// The map's obstructions; the game data marks each obstructed tile with the kind of terrain
/// that blocks it.
/// </summary>
public class SVObstructionManager
{
	public enum TerrainType
	{
		Open,
		Blocked
	}
}
