using System.Collections.Generic;

/// <summary>
/// Fetches the public game data of one player known only by id (a leaderboard's member) from the
/// game server, through the social manager. IsInvalid once the server has answered that there is no
/// such player.
/// </summary>
public class FriendHelper
{
	/// <summary>Raised with the helper whose player's data has been fetched.</summary>
	public static event System.Action<FriendHelper> OnFriendDataRefreshed;

	public FriendHelper(string playerId)
	{
		PlayerId = playerId;
		ForceRefreshFriendData();
	}

	/// <summary>Fetches the player's public game data again.</summary>
	public void ForceRefreshFriendData()
	{
		if (SocialManager.Instance != null)
		{
			SocialManager.Instance.GetGameDataForFriends(new List<string> { PlayerId }, OnFetched);
		}
	}

	public string PlayerId { get; private set; }

	/// <summary>The player's public game data, or null while it is not known.</summary>
	public Friend FriendData { get; private set; }

	public bool IsInvalid { get; private set; }

	private void OnFetched()
	{
		FriendData = SocialManager.Instance.GetFriendByPID(PlayerId, false);
		IsInvalid = FriendData == null;
		if (OnFriendDataRefreshed != null)
		{
			OnFriendDataRefreshed(this);
		}
	}
}
