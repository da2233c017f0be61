/*
 * Records the Pid a block came from; its creation time goes to the GraphServiceDataCommon base.
 */
using System;
using Wellezo.Dravalin.Services.Common;

namespace Wellezo.Dravalin.Services.Graph
{
	public class IncomingBlock : GraphServiceDataCommon
	{
		public readonly Pid From;
		
		public IncomingBlock (Pid from,
		                      DateTime createdTime) : base(createdTime)
		{
			this.From = from;
		}
	}
}
