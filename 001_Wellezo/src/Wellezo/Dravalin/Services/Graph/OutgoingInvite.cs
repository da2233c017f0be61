using System;
using Wellezo.Dravalin.Services.Common;

namespace Wellezo.Dravalin.Services.Graph
{
	/// <summary>An invite to bond that the player sent another player.</summary>
	public class OutgoingInvite : GraphServiceDataCommon
	{
		public readonly Pid To;
		public readonly BondType Type;

		public OutgoingInvite(Pid to, BondType type, DateTime createdTime) : base(createdTime)
		{
			To = to;
			Type = type;
		}
	}
}
