/*
 * Reasons a queued job is dropped; QueueSizeExceeded is 0 and the default.
 */
namespace Wellezo.Core.Util
{
    public enum JobDroppedCause
    {
        QueueSizeExceeded,
        MaxRetriesReached,
        Canceled,
    }
}
