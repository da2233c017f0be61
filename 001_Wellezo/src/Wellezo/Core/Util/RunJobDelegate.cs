/*
 * Callbacks that run a batch of jobs and report back with a plain done call, a retry flag, or a
 * BatchRetryType. Because T is contravariant, a delegate for a base job type fits a derived one.
 */
using System;
using System.Collections.Generic;

namespace Wellezo.Core.Util
{
    public delegate void RunJobDelegate<in T>(IEnumerable<T> jobs, Action callback);
    public delegate void RunJobRetryDelegate<in T>(IEnumerable<T> jobs, Action<bool> callbackWithRetry);
    public delegate void RunJobRetryTypeDelegate<in T>(IEnumerable<T> jobs, Action<BatchRetryType> callbackWithRetry);
}
