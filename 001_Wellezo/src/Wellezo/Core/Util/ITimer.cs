/*
 * Cancelable timer; the float restart overload is obsolete in favour of the TimeSpan one.
 */
using System;

namespace Wellezo.Core.Util
{
    public interface ITimer
    {
        void Cancel();

        [Obsolete("Replaced by RestartWithTime(TimeSpan)")] // Deprecated on 2016-09-12
        void RestartWithTime(float newTime);

        void RestartWithTime(TimeSpan newTime);
    }
}
