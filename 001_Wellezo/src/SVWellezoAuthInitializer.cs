using GameServerStandIn;
using Wellezo.Dravalin.Services.Common;

/// <summary>
/// Signs the player in to the maker's services at the game's start: the server gives a session
/// token, good for a day, which the platform client keeps and the service packages are told of.
/// </summary>
public static class SVWellezoAuthInitializer
{
	public static void SignIn(GameServer server)
	{
		string playerId = SVGameManager.PlayerIDString;
		var session = new ServiceSession(playerId, server.SignIn(playerId), server.Now + SVTime.kSecondsInDay);
		Legacy.Wellezo.Dravalin.DapiClientV2.Singleton.SetSession(session);
		DRAVALINPackageManager.Authenticate(session, true);
	}
}
