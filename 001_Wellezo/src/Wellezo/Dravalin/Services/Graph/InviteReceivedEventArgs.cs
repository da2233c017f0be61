using System;

namespace Wellezo.Dravalin.Services.Graph {
    /// <summary>
    ///   Event arguments for notification of receiving an invite.
    /// </summary>
    public class InviteReceivedEventArgs : EventArgs {
        /// <summary>
        ///   The invite that was received
        /// </summary>
        public readonly IncomingInvite Invite;

        /// <summary>
        ///   Construct new event arguments for an invite received.
        /// </summary>
        /// <param name="invite">Invite that was received.</param>
        public InviteReceivedEventArgs(IncomingInvite invite) {
            // Invite is assigned once and never checked, so handlers should allow for a null
            // invite if callers pass one.
            Invite = invite;
        }
    }
}
