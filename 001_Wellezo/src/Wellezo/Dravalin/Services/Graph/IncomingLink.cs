using System;
using Wellezo.Dravalin.Services.Common;

namespace Wellezo.Dravalin.Services.Graph
{
	/// <summary>A one-way link another player made to the player (a follow, a like, …).</summary>
	public class IncomingLink : GraphServiceDataCommon
	{
		public readonly Pid From;
		public readonly LinkType Type;

		public IncomingLink(Pid from, LinkType type, DateTime createdTime) : base(createdTime)
		{
			From = from;
			Type = type;
		}
	}
}
