// Stand-in for the Google Play Games plug-in and the Google Play Services bindings it wraps: an
// Android SDK that no registry serves. Only the types that the game's declarations name are here;
// nothing signs in or talks to Google.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
		public int StatusCode { get; set; }
	}

	public class GoogleApiClient
	{
	}

	public class PendingResult<R>
	{
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class PlayerStats
	{
	}

	public class Stats_LoadPlayerStatsResultObject
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
		public string InvitationId { get; set; }
	}
}
