/// <summary>The player's data as the game keeps it: here, their co-op state when matchmaking ramped up.</summary>
public class ProtoUser
{
	/// <summary>Whether the player was in a co-op when matchmaking ramped up; DEFAULT until it is known.</summary>
	public enum MMRAMPED
	{
		DEFAULT,
		IN_COOP,
		NOT_IN_COOP,
	}
}
