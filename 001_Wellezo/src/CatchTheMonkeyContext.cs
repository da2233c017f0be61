/// <summary>
/// The round under way: its map's id, the player's cell and moves left, and the rival's cell and
/// the one before it (as "x AND y").
/// </summary>
public class CatchTheMonkeyContext
{
	public class Coord
	{
		public int xCoord;

		public int yCoord;
	}

	public long mapId;

	public int roundNum;

	public Coord playerPositionCon = new Coord();

	public int numMovesRemaining;

	public int monkeysCaught;

	public string player2positionCood = string.Empty;

	public string player2positionOldCood = string.Empty;

	public void setMoves(int moves)
	{
		numMovesRemaining = moves;
	}

	public void setOtherCood(string coord)
	{
		player2positionCood = coord;
	}

	public void setOtherOldCood(string coord)
	{
		player2positionOldCood = coord;
	}
}
