/*
 * Reasons a log entry is dropped. The first three match JobDroppedCause in name and value; the
 * rest add flood control and disposal.
 */
namespace Wellezo.Dravalin.Services.Log
{
    public enum LogEntryDroppedCause
    {
        QueueSizeExceeded,
        MaxRetriesReached,
        Canceled,
        CallsSentMaxFloodControl,
        CallsQueuedMaxFloodControl,
        BatchesSentMaxFloodControl,
        ServiceDisposed,
    }
}
