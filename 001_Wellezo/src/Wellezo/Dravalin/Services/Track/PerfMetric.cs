namespace Wellezo.Dravalin.Services.Track
{
    /// <summary>
    /// Enumeration of Performance metrics to report to Track.
    /// </summary>
    public enum PerfMetric
    {
        /// <summary>
        /// Members rely on implicit numbering from zero, so inserting or reordering changes
        /// reported values.
        /// </summary>
        Api,
        Fps,
        Bandwidth,
        MemUsage,
        Transition,
        Request,
        Load,
        Error,
        Timing
    }
}
