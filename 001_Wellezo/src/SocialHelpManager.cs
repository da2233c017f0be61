using System.Collections.Generic;

/// <summary>
/// The help requests players ask of their neighbours or club, kept by the requesting player's id
/// with whom they were asked of; a player who leaves their club no longer has a request open there.
/// </summary>
public class SocialHelpManager
{
	public static readonly SocialHelpManager Instance = new SocialHelpManager();

	private readonly Dictionary<string, SocialHelpRequestType> _requests = new Dictionary<string, SocialHelpRequestType>();

	/// <summary>Cancels the player's request asked of their club.</summary>
	public void CancelClubRequestIfLeaveClub(string playerId)
	{
		SocialHelpRequestType type;
		if (_requests.TryGetValue(playerId, out type) && type == SocialHelpRequestType.Club)
		{
			_requests.Remove(playerId);
		}
	}
}
