namespace Wellezo.Dravalin.Services.Track
{
    /// <summary>
    /// An enum representing ZTrack's reasoning for dropping a call.
    /// </summary>
    public enum TrackCallDroppedCause
    {
        /// <summary>
        /// Implicit numbering starts at zero with QueueSizeExceeded; add new causes only after
        /// ServiceDisposed to keep existing values stable.
        /// </summary>
        QueueSizeExceeded,
        MaxRetriesReached,
        Canceled,
        CallsSentMaxFloodControl,
        CallsQueuedMaxFloodControl,
        BatchesSentMaxFloodControl,
        ServiceDisposed
    }
}
