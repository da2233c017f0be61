/*
 * Invite states valued 0 to 5; Unknown is 0 and the default.
 */
namespace Wellezo.Dravalin.Services.Graph
{
    public enum InviteState
    {
        Unknown = 0,
        Created = 1,
        Pending = 2,
        Bonded = 3,
        Complete = 4,
        Blocked = 5
    }
}
