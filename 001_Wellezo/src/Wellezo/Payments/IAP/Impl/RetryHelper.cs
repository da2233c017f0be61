using System;
using System.Threading;
using System.Threading.Tasks;
using Wellezo.Core.Tasks;
using Wellezo.Core.Util;
using Wellezo.Core.ZLogger;

namespace Wellezo.Payments.IAP.Impl
{
    /// <summary>
    /// Non-generic companion type. Its only use here is as the type argument for the default log
    /// instance, so every RetryHelper&lt;T&gt; shares one log.
    /// </summary>
    internal class RetryHelper
    {
    }


    /// <summary>
    /// Helper-class to run a task that retries a function that returns a Task with a Result.
    /// </summary>
    /// <typeparam name="T">The type for the Task</typeparam>
    public class RetryHelper<T> where T : Result
    {
        private Func<Task<T>> task;

        private readonly int maxRetries;
        private readonly TimeSpan initialDelay;
        private readonly double retryIntervalMultiplier;
        private readonly TimeSpan maxRetryDelay;
        private readonly Logger log;
        private readonly ThreadDispatcherBase threadDispatcher;

        private CancellationTokenSource retryDelayCancellationSource;

        /// <summary>
        /// Constructs a Retry Helper
        /// </summary>
        /// <param name="task">A function that will constructs the task to retry</param>
        /// <param name="maxRetries">The maximum number of retries</param>
        /// <param name="initialDelay">The initial delay between attempt and first retry.</param>
        /// <param name="retryIntervalMultiplier">The multiplier to apply to incrementally increase the delay between retries.</param>
        /// <param name="maxRetryDelay">Maximum delay between retries.</param>
        /// <param name="log">Log to use for all of the Retry Helper class logging for debugging. If not provided, the global default will be used.</param>
        /// <param name="threadDispatcher">The thread dispatcher for Unity to be used safely with the Task library. This will be used if not null</param>
        public RetryHelper(Func<Task<T>> task, int maxRetries,
         TimeSpan initialDelay, double retryIntervalMultiplier, TimeSpan maxRetryDelay,
         Logger log = null, ThreadDispatcherBase threadDispatcher = null)
        {
            this.task = task;
            this.maxRetries = maxRetries;
            this.initialDelay = initialDelay;
            this.retryIntervalMultiplier = retryIntervalMultiplier;
            this.maxRetryDelay = maxRetryDelay;
            // If no log is given, the shared RetryHelper log is used.
            this.log = log ?? Log<RetryHelper>.Instance;
            this.threadDispatcher = threadDispatcher;
        }

        /// <summary>
        /// Runs the task provided.
        /// </summary>
        /// <returns>The task to be executed, which will retry the task provided as needed on failure.</returns>
        public Task<T> RunTask()
        {
           // The first attempt starts with zero retries counted. Up to maxRetries + 1 attempts are
           // made in total.
           return TryTask(0, initialDelay);
        }

        /// <summary>
        /// Forces the next retry to run as soon as possible.
        /// </summary>
        public void ForceRetryNow()
        {
            // This has an effect only while a retry delay is pending. At any other time the source
            // is null and the call does nothing.
            if (retryDelayCancellationSource != null)
            {
                retryDelayCancellationSource.Cancel();
            }
        }

        private Task<T> TryTask(int retries, TimeSpan currentDelay)
        {
            // A fresh task is created from the factory on every attempt, so each retry reruns the
            // whole operation.
            Task<T> ret = task().Callback((triedTask) =>
            {

                // A cancelled attempt is never retried. Once the retry budget is spent, the last
                // outcome, failed or not, is returned as is.
                if (retries >= maxRetries || triedTask.IsCanceled)
                {
                    return triedTask;
                }

                // Exceptions and unsuccessful Results both count as failures and lead to a retry.
                if (triedTask.IsFaulted || !triedTask.Result.IsSuccessful)
                {
                    // A new source is created for each delay so that ForceRetryNow cuts short only
                    // the wait in progress.
                    retryDelayCancellationSource = new CancellationTokenSource();

                    // The continuation runs whether the delay ended normally or was cancelled.
                    // Either way, the next attempt follows.
                    return TaskUtil.Delay(currentDelay, retryDelayCancellationSource.Token, threadDispatcher).Callback((delayTask) =>
                    {
                        // The source is cleared so that a later ForceRetryNow call outside a wait
                        // does nothing.
                        retryDelayCancellationSource = null;
                        int newRetries = retries + 1;

                        // The delay grows geometrically. With an initial delay of 1s, a multiplier
                        // of 2 and a 5s cap, the waits are 1s, 2s, 4s, 5s, 5s.
                        currentDelay = TimeSpan.FromTicks((long)(currentDelay.Ticks * retryIntervalMultiplier));

                        // The delay is capped so it never goes above maxRetryDelay.
                        if (currentDelay >= maxRetryDelay)
                        {
                            currentDelay = maxRetryDelay;
                        }

                        // Recursion chains the attempts, so the returned task completes only with
                        // the final attempt's outcome.
                        return TryTask(newRetries, currentDelay);
                    });
                }

                return triedTask;
            });

            return ret;
        }
    }
}
