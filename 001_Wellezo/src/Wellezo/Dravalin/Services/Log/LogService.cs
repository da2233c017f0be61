/*
 * Serializes each log line, with its level, into one JSON text and queues it; Flush sends the
 * whole queue to the endpoint's "log" channel as one array. Performance metrics skip the queue and
 * go straight to the "performance" channel. Each logging method returns a task that is already
 * complete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GameServerStandIn;
using Legacy.Wellezo.Dravalin.ZMiniJSON;
using Wellezo.Core.Util;

namespace Wellezo.Dravalin.Services.Log
{
	/// <summary>
	/// Sends log lines and performance metrics to the log service, in batches of Settings.BatchSize: a line
	/// waits in the queue until the batch is full or Flush is called. When the queue holds
	/// Settings.MaxQueued lines, a new line is dropped (OnEntryDropped).
	/// </summary>
	public class LogService : LogServiceBase
	{
		public const string LogChannel = "log";
		public const string PerformanceChannel = "performance";

		private readonly ServiceEndpoint _endpoint;
		private readonly List<string> _queue = new List<string>();
		private bool _disposed;

		public LogService(ServiceEndpoint endpoint, BatcherSettings settings) : base(settings)
		{
			_endpoint = endpoint;
		}

		public int Queued { get { return _queue.Count; } }

		public event Action<LogEntryDroppedCause> OnEntryDropped;

		public override Task<Result> Log(string level, Dictionary<string, string> entry)
		{
			var fields = new Dictionary<string, object>(entry.ToDictionary(e => e.Key, e => (object)e.Value));
			// This is set after the entry is copied, so it replaces any field the entry itself
			// calls "level".
			fields["level"] = level;
			return Task.FromResult(Enqueue(Json.Serialize(fields)));
		}

		public override Task<LogBatchResult> Log(IEnumerable<LogEntry> entries)
		{
			// Each entry goes through the single Log in order, so one entry can fill the batch and
			// flush it midway. Result does not wait, since that task is already complete.
			return Batch(entries.Select(e => Log(e.Level, e.Entry).Result));
		}

		public override Task<Result> LogPerformance(IPerformanceMetric metric)
		{
			if (_disposed)
			{
				return Task.FromResult(Dropped(LogEntryDroppedCause.ServiceDisposed));
			}
			_endpoint.Send(PerformanceChannel, new[] { metric.Metric + " " + Json.Serialize(metric.ToJson()) });
			return Task.FromResult(new Result());
		}

		public override Task<LogBatchResult> LogPerformance(IEnumerable<IPerformanceMetric> metrics)
		{
			return Batch(metrics.Select(m => LogPerformance(m).Result));
		}

		private static Task<LogBatchResult> Batch(IEnumerable<Result> results)
		{
			List<Result> all = results.ToList();
			int dropped = all.Count(r => !r.IsSuccessful);
			// For five results with two failures this gives Sent 3, Dropped 2 and the error of the
			// first failure. With no failures the error is null, so the batch counts as
			// successful.
			return Task.FromResult(new LogBatchResult(all.Count - dropped, dropped, dropped == 0 ? null : all.First(r => !r.IsSuccessful).ErrorInfo));
		}

		private Result Enqueue(string line)
		{
			if (_disposed)
			{
				return Dropped(LogEntryDroppedCause.ServiceDisposed);
			}
			if (_queue.Count >= Settings.MaxQueued)
			{
				return Dropped(LogEntryDroppedCause.QueueSizeExceeded);
			}
			_queue.Add(line);
			if (_queue.Count >= Settings.BatchSize)
			{
				Flush();
			}
			return new Result();
		}

		private Result Dropped(LogEntryDroppedCause cause)
		{
			OnEntryDropped?.Invoke(cause);
			return new Result(new ErrorInfo<LogEntryDroppedCause>(cause, "log entry dropped"));
		}

		/// <summary>Sends the queued lines as one batch.</summary>
		public void Flush()
		{
			if (_queue.Count == 0)
			{
				return;
			}
			_endpoint.Send(LogChannel, _queue.ToArray());
			_queue.Clear();
		}

		public override void Dispose()
		{
			// Flushing before _disposed is set lets the lines still queued go out; any call after
			// this is dropped with ServiceDisposed.
			Flush();
			_disposed = true;
		}
	}
}
