/*
 * Presence status; Unknown is 0 and the default, followed by Offline and Online.
 */
namespace Wellezo.Dravalin.Services.Graph
{
    public enum PresenceAdditionStatus
    {
        Unknown = 0,
        Offline = 1,
        Online = 2
    }
}
