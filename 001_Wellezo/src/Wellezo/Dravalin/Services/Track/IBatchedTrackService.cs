/*
 * Obsolete batched tracking contract. It adds events before sending (cancelable), on dropped
 * calls, after sending and on loaded calls, plus SendImmediately.
 */
using System;

namespace Wellezo.Dravalin.Services.Track
{
    [Obsolete("Use BatchedTrackServiceBase instead.")]
    public interface IBatchedTrackService : ITrackService
    {
        event EventHandler<CancelableTrackBatchEventArgs> OnBeforeSend;
        event EventHandler<TrackCallDroppedEventArgs> OnCallDropped;
        event EventHandler<TrackBatchEventArgs> OnAfterSent;

        event EventHandler<TrackCallEventArgs> OnTrackCallLoaded;

        void SendImmediately();
    }
}
