/// <summary>One member of a leaderboard: a player's id, zero-based rank and score.</summary>
public class BaseLeaderboardMember
{
	public string PlayerId { get; set; }
	public int Rank { get; set; }
	public int Score { get; set; }
}
