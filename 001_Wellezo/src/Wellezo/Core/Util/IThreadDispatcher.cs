/*
 * Obsolete dispatcher contract: run an action, start a delayed timer, or create a heartbeat
 * source; it is disposable.
 */
using System;

namespace Wellezo.Core.Util
{
    [Obsolete("Use ThreadDispatcherBase instead.")] // Deprecated on 2015-08-12
    public interface IThreadDispatcher : IDisposable
    {
        void Invoke(Action action);
        ITimer StartTimer(float delaySeconds, Action action);
        IHeartBeat GenerateHeartBeat();
    }
}
