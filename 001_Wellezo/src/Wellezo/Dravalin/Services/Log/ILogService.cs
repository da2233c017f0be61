/*
 * Disposable log sender. A single entry or metric returns a Result task and a batch returns a
 * LogBatchResult task; entries take a level string and a string map.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Wellezo.Core.Util;

namespace Wellezo.Dravalin.Services.Log
{
    public interface ILogService : IDisposable
    {
        Task<Result> Log(string level, Dictionary<string, string> entry);
        Task<LogBatchResult> Log(IEnumerable<LogEntry> entries);

        Task<Result> LogPerformance(IPerformanceMetric metric);
        Task<LogBatchResult> LogPerformance(IEnumerable<IPerformanceMetric> metrics);
    }
}
