using System;

namespace Wellezo.Dravalin.Services.Graph {
    /// <summary>
    /// Declares the events only. Raising them and the threading of handlers are left to subclasses.
    /// The package takes its instance from settings rather than building one.
    /// </summary>
    public abstract class GraphNotifierBase {
        /// <summary>
        ///   Event fired when a <see cref="Link"/> has been created.
        /// </summary>
        public abstract event EventHandler<LinkCreatedEventArgs> LinkCreated;

        /// <summary>
        ///   Event fired when a <see cref="Link"/> has been removed.
        /// </summary>
        public abstract event EventHandler<LinkRemovedEventArgs> LinkRemoved;

        /// <summary>
        ///   Event fired when a <see cref="Bond"/> has been created.
        /// </summary>
        public abstract event EventHandler<BondCreatedEventArgs> BondCreated;

        /// <summary>
        ///   Event fired when a <see cref="Bond"/> has been removed.
        /// </summary>
        public abstract event EventHandler<BondRemovedEventArgs> BondRemoved;

        /// <summary>
        ///   Event fired when a <see cref="IncomingInvite"/> was received.
        /// </summary>
        public abstract event EventHandler<InviteReceivedEventArgs> InviteReceived;

        /// <summary>
        ///   Event fired when an <see cref="OutgoingInvite"/> was canceled.
        /// </summary>
        public abstract event EventHandler<InviteCanceledEventArgs> InviteCanceled;

        /// <summary>
        ///   Event fired when an <see cref="IncomingBlock"/> was created.
        /// </summary>
        public abstract event EventHandler<BlockedEventArgs> Blocked;
    }
}
