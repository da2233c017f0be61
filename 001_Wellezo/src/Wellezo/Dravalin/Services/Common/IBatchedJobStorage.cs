/*
 * Disposable job store: Init, then Store jobs and group them between BeginBatch and EndBatch ids.
 * OnJobLoaded reports loaded jobs.
 */
using System;

namespace Wellezo.Dravalin.Services.Common
{
    public interface IBatchedJobStorage<TJob> : IDisposable
    {
        event EventHandler<JobEventArgs<TJob>> OnJobLoaded;
        bool IsDisposed { get; }
        void Init();
        void Store(TJob job);
        int BeginBatch();
        void EndBatch(int batchId);
    }
}
