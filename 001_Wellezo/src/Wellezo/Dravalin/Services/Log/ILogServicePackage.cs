/*
 * Obsolete bundle of a log service with separate batcher settings for log batches and performance
 * batches.
 */
using System;
using Wellezo.Core.Util;

namespace Wellezo.Dravalin.Services.Log
{
    [Obsolete("Use LogPackageBase base class instead")]
    public interface ILogServicePackage : IDisposable
    {
        LogServiceBase Service { get; }
        BatcherSettings LogBatcherSettings { get; }
        BatcherSettings PerformanceBatcherSettings { get; }
    }
}
