using System;

namespace Wellezo.Dravalin.Services.Graph
{
	/// <summary>What every record of the graph service has: the time the service created it.</summary>
	public abstract class GraphServiceDataCommon
	{
		public readonly DateTime CreatedTime;

		protected GraphServiceDataCommon(DateTime createdTime)
		{
			CreatedTime = createdTime;
		}
	}
}
