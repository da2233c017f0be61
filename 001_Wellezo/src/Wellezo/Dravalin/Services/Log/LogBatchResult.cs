using Wellezo.Core.Util;

namespace Wellezo.Dravalin.Services.Log
{
	/// <summary>The outcome of sending a batch of log lines: how many were sent and how many dropped.</summary>
	public class LogBatchResult : Result
	{
		public LogBatchResult(int sent, int dropped, ErrorInfo error = null) : base(error)
		{
			Sent = sent;
			Dropped = dropped;
		}

		public int Sent { get; private set; }

		public int Dropped { get; private set; }
	}
}
