using System;
using System.Threading;
using System.Threading.Tasks;

namespace Wellezo.Core.Tasks
{
	/// <summary>Task helpers: delays that end early on cancellation, and continuations that chain a further task.</summary>
	public static class TaskUtil
	{
		/// <summary>
		/// A task that completes after the delay, or as soon as the token is cancelled (it then
		/// completes too, not cancelled); through the dispatcher when one is given.
		/// </summary>
		public static Task Delay(TimeSpan delay, CancellationToken token, ThreadDispatcherBase threadDispatcher)
		{
			var done = new TaskCompletionSource<bool>();
			Task.Delay(delay, token).ContinueWith(t =>
			{
				if (threadDispatcher != null)
				{
					threadDispatcher.Invoke(() => done.TrySetResult(true));
				}
				else
				{
					done.TrySetResult(true);
				}
			}, TaskContinuationOptions.ExecuteSynchronously);
			return done.Task;
		}

		/// <summary>Runs the callback once the task ends (in any state) and gives the task it returns.</summary>
		public static Task<TResult> Callback<T, TResult>(this Task<T> task, Func<Task<T>, Task<TResult>> callback)
		{
			return task.ContinueWith(callback, TaskContinuationOptions.ExecuteSynchronously).Unwrap();
		}

		/// <summary>Runs the callback once the task ends (in any state).</summary>
		public static Task Callback<T>(this Task<T> task, Action<Task<T>> callback)
		{
			return task.ContinueWith(callback, TaskContinuationOptions.ExecuteSynchronously);
		}

		/// <summary>Runs the callback once the task ends (in any state) and gives the task it returns.</summary>
		public static Task<TResult> Callback<TResult>(this Task task, Func<Task, Task<TResult>> callback)
		{
			return task.ContinueWith(callback, TaskContinuationOptions.ExecuteSynchronously).Unwrap();
		}
	}
}
