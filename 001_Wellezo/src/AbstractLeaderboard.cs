/// <summary>A leaderboard of the game data, with the key the leaderboards service keeps its scores under.</summary>
public abstract class AbstractLeaderboard
{
	protected AbstractLeaderboard(ProtoAbstractLeaderboard protoData)
	{
		ProtoData = protoData;
	}

	public ProtoAbstractLeaderboard ProtoData { get; private set; }

	public string Id
	{
		get { return ProtoData.id; }
	}

	/// <summary>The real leaderboard's server key, else the leaderboard's id.</summary>
	public string ServerKey
	{
		get
		{
			ProtoRealLeaderboard real = ProtoData as ProtoRealLeaderboard;
			return real != null && !string.IsNullOrEmpty(real.leaderboardServerKey) ? real.leaderboardServerKey : ProtoData.id;
		}
	}
}
