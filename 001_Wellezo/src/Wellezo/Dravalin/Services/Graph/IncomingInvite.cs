using System;
using Wellezo.Dravalin.Services.Common;

namespace Wellezo.Dravalin.Services.Graph
{
	/// <summary>An invite to bond that another player sent the player.</summary>
	public class IncomingInvite : GraphServiceDataCommon
	{
		public readonly Pid From;
		public readonly BondType Type;

		public IncomingInvite(Pid from, BondType type, DateTime createdTime) : base(createdTime)
		{
			From = from;
			Type = type;
		}
	}
}
