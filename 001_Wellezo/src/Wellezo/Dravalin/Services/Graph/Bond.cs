using System;
using Wellezo.Dravalin.Services.Common;

namespace Wellezo.Dravalin.Services.Graph
{
	/// <summary>A two-way bond (a friendship or family) between the player and another player.</summary>
	public class Bond : GraphServiceDataCommon
	{
		public readonly Pid PlayerId;
		public readonly BondType Type;

		public Bond(Pid playerId, BondType type, DateTime createdTime) : base(createdTime)
		{
			PlayerId = playerId;
			Type = type;
		}
	}
}
