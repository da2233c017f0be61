namespace Wellezo.Dravalin.Services.Log
{
	/// <summary>How a service batches what it sends: the batch size and how many may wait before new ones are dropped.</summary>
	public class BatcherSettings
	{
		public BatcherSettings(int batchSize, int maxQueued)
		{
			BatchSize = batchSize;
			MaxQueued = maxQueued;
		}

		public int BatchSize { get; private set; }

		public int MaxQueued { get; private set; }
	}
}
