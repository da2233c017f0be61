using System;

namespace Wellezo.Dravalin.Services.Graph {
    /// <summary>
    ///   Event arguments for notification of bond removal.
    /// </summary>
    public class BondRemovedEventArgs : EventArgs {
        /// <summary>
        ///   The bond that was removed.
        /// </summary>
        public readonly Bond Bond;
    
        /// <summary>
        ///   Construct a new event arguments instance for a bond that was removed.
        /// </summary>
        /// <param name="bond">Bond that was removed.</param>
        public BondRemovedEventArgs(Bond bond) {
            // The constructor does no null check, so Bond holds whatever was passed, including
            // null. The readonly field is set only here.
            Bond = bond;
        }
    }
}
