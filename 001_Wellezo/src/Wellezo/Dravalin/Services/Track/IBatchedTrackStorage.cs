/*
 * Job storage specialised to track calls, with an added OnTrackCallsLoaded event.
 */
using System;
using Wellezo.Dravalin.Services.Common;

namespace Wellezo.Dravalin.Services.Track
{
    public interface IBatchedTrackStorage : IBatchedJobStorage<ITrackCall>
    {
        event EventHandler<TrackCallEventArgs> OnTrackCallsLoaded;
    }
}
