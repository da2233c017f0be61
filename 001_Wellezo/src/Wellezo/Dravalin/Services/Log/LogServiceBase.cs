/*
 * Holds the batching settings given at construction and declares the calls each log service
 * implements: single and batched log lines and performance metrics, each answering with a task of
 * its outcome, plus Dispose.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Wellezo.Core.Util;

namespace Wellezo.Dravalin.Services.Log
{
	/// <summary>The base of the log services, batching as its settings say.</summary>
	public abstract class LogServiceBase : ILogService
	{
		protected LogServiceBase(BatcherSettings settings)
		{
			Settings = settings;
		}

		public BatcherSettings Settings { get; private set; }

		public abstract Task<Result> Log(string level, Dictionary<string, string> entry);

		public abstract Task<LogBatchResult> Log(IEnumerable<LogEntry> entries);

		public abstract Task<Result> LogPerformance(IPerformanceMetric metric);

		public abstract Task<LogBatchResult> LogPerformance(IEnumerable<IPerformanceMetric> metrics);

		public abstract void Dispose();
	}
}
