/*
 * Event data for the batched tracking service: a single call, a dropped call with its cause, or a
 * batch of calls, where the cancelable batch lets a handler stop the send.
 */
using System;
using System.Collections.Generic;

namespace Wellezo.Dravalin.Services.Track
{
	public class TrackCallEventArgs : EventArgs
	{
		public TrackCallEventArgs(ITrackCall call)
		{
			Call = call;
		}

		public ITrackCall Call { get; private set; }
	}

	/// <summary>
	/// Adds why the call was not stored: the service was disposed, or the queue was full.
	/// </summary>
	public class TrackCallDroppedEventArgs : TrackCallEventArgs
	{
		public TrackCallDroppedEventArgs(ITrackCall call, TrackCallDroppedCause cause) : base(call)
		{
			Cause = cause;
		}

		public TrackCallDroppedCause Cause { get; private set; }
	}

	public class TrackBatchEventArgs : EventArgs
	{
		public TrackBatchEventArgs(IList<ITrackCall> calls)
		{
			Calls = calls;
		}

		public IList<ITrackCall> Calls { get; private set; }
	}

	/// <summary>A batch about to be sent; setting Cancel keeps it for a later send.</summary>
	public class CancelableTrackBatchEventArgs : TrackBatchEventArgs
	{
		public CancelableTrackBatchEventArgs(IList<ITrackCall> calls) : base(calls)
		{
		}

		public bool Cancel { get; set; }
	}
}
