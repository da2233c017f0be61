namespace Wellezo.Core.ZLogger
{
    /// <summary>
    /// Represents different levels of log messages
    /// The order of these values is important since it defines the minimum logging level.
    /// </summary>
    public enum LogLevel
    {
        // Lowest priority, useful for tracing code flow, typically only for
        // brief development and debugging
        Trace = 0,

        // Debugging information that can be useful in production but does not
        // typically end up in dashboards
        Debug = 1,

        // Information that is useful for production monitoring
        Info = 2,

        // Something happened that should be investigated but will not trigger
        // an alert since it can be expected
        Warn = 3,

        // Something happened that requires an on-call to investigate and
        // potentially fix
        Error = 4,
    }
}
