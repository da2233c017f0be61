using System;

namespace Wellezo.Dravalin.Services.Graph {
    /// <summary>
    ///   Event arguments for notification of an invite cancellation.
    /// </summary>
    public class InviteCanceledEventArgs : EventArgs {
        /// <summary>
        ///   The invite that was canceled.
        /// </summary>
        public readonly OutgoingInvite Invite;

        /// <summary>
        ///   Construct a new event arguments instance for an invite cancellation.
        /// </summary>
        /// <param name="invite">Invite that was canceled.</param>
        public InviteCanceledEventArgs(OutgoingInvite invite) {
            // Invite is assigned once here with no validation. A null argument leaves the readonly
            // field null for every handler.
            Invite = invite;
        }
    }
}
