using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using Wellezo.Dravalin.Services.Log;

namespace Wellezo.Dravalin.Services.Track
{
	/// <summary>
	/// Sends tracking calls to the tracking service in batches: each call is stored first, and a
	/// batch goes once BatchSize calls wait or SendImmediately is called. A call is dropped when
	/// MaxQueued wait already. Calls stored by the last session are sent with the next batch.
	/// </summary>
	public class BatchedTrackServiceBase : IBatchedTrackService
	{
		public const string Channel = "track";

		private readonly TrackCallStorage _storage;
		private readonly ServiceEndpoint _endpoint;

		public BatchedTrackServiceBase(TrackCallStorage storage, ServiceEndpoint endpoint, BatcherSettings settings)
		{
			_storage = storage;
			_endpoint = endpoint;
			BatchSize = settings.BatchSize;
			MaxQueued = settings.MaxQueued;
			_storage.OnTrackCallsLoaded += (sender, args) => OnTrackCallLoaded?.Invoke(this, args);
			_storage.Init();
		}

		public int BatchSize { get; private set; }

		public int MaxQueued { get; private set; }

		public int Queued { get { return _storage.Count; } }

		public event EventHandler<CancelableTrackBatchEventArgs> OnBeforeSend;
		public event EventHandler<TrackCallDroppedEventArgs> OnCallDropped;
		public event EventHandler<TrackBatchEventArgs> OnAfterSent;
		public event EventHandler<TrackCallEventArgs> OnTrackCallLoaded;

		public void Track(ITrackCall call)
		{
			if (_storage.IsDisposed)
			{
				OnCallDropped?.Invoke(this, new TrackCallDroppedEventArgs(call, TrackCallDroppedCause.ServiceDisposed));
				return;
			}
			if (_storage.Count >= MaxQueued)
			{
				OnCallDropped?.Invoke(this, new TrackCallDroppedEventArgs(call, TrackCallDroppedCause.QueueSizeExceeded));
				return;
			}
			_storage.Store(call);
			if (_storage.Count >= BatchSize)
			{
				SendImmediately();
			}
		}

		public void SendImmediately()
		{
			int batch = _storage.BeginBatch();
			IList<ITrackCall> calls = _storage.Batch(batch);
			if (calls.Count == 0)
			{
				return;
			}
			var before = new CancelableTrackBatchEventArgs(calls);
			OnBeforeSend?.Invoke(this, before);
			if (before.Cancel)
			{
				foreach (ITrackCall call in calls)
				{
					_storage.Store(call);
				}
				_storage.EndBatch(batch);
				return;
			}
			_endpoint.Send(Channel, calls.Select(c => c.TrackType + " " + c.SerializeData()).ToArray());
			_storage.EndBatch(batch);
			OnAfterSent?.Invoke(this, new TrackBatchEventArgs(calls));
		}

		/// <summary>Stops taking calls; those not sent stay stored for the next session.</summary>
		public void Dispose()
		{
			_storage.Dispose();
		}
	}
}
