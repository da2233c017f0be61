/// <summary>A leaderboard member who is a real player, whose scores the leaderboards service keeps.</summary>
public class RealLeaderboardMember : BaseLeaderboardMember
{
}
