/*
 * Presence states; Unknown is listed first, so it is 0 and the default.
 */
namespace Wellezo.Dravalin.Services.Graph
{
	public enum PresenceStatus
	{
		Unknown,
		Offline,
		Online,
	}
}
