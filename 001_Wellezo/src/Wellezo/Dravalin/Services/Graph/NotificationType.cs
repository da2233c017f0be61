namespace Wellezo.Dravalin.Services.Graph
{
    /// <summary>
    /// Unknown is 0 so a default value is not taken for a real event; the values go in created and
    /// removed pairs.
    /// </summary>
    public enum NotificationType
    {
        Unknown = 0,

        // Link events
        LinkCreated = 1,
        LinkRemoved = 2,

        // Bond events
        BondCreated = 3,
        BondRemoved = 4,

        // Invite events
        InviteReceived = 5,
        InviteCanceled = 6,

        // Block events
        Blocked = 7,
    };
}
