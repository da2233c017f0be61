/*
 * Disposable source of a parameterless HeartBeat event.
 */
using System;

namespace Wellezo.Core.Util
{
    public interface IHeartBeat : IDisposable
    {
        event Action HeartBeat;
    }
}
