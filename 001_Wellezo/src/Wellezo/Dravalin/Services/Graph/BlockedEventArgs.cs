using System;

namespace Wellezo.Dravalin.Services.Graph {
    /// <summary>
    ///   Event arguments for notification that a block has been created.
    /// </summary>
    public class BlockedEventArgs : EventArgs {
        /// <summary>
        ///   The block that was created.
        /// </summary>
        public readonly IncomingBlock Block;

        /// <summary>
        ///   Construct a new event arguments instance for a block that was created
        /// </summary>
        /// <param name="block">Block that was created.</param>
        public BlockedEventArgs(IncomingBlock block) {
            // Block is stored as given, without a null check. Being readonly, it cannot be changed
            // after construction.
            Block = block;
        }
    }
}
