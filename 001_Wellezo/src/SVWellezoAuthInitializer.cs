using GameServerStandIn;
using Wellezo.Dravalin.Services.Common;

/// <summary>
/// Signs the player in to the maker's services at the game's start: the server gives a session
/// token, good for a day, and the service packages are told of the session.
/// </summary>
public static class SVWellezoAuthInitializer
{
	public static void SignIn(GameServer server)
	{
		string playerId = SVGameManager.PlayerIDString;
		DRAVALINPackageManager.Authenticate(new ServiceSession(playerId, server.SignIn(playerId), server.Now + SVTime.kSecondsInDay), true);
	}
}
