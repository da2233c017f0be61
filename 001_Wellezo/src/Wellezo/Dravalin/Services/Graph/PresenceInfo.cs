/*
 * Presence record for one player: PlayerId and Type are fixed at construction, Status stays
 * writable for in-place updates, and createdTime goes to the base.
 */
using System;
using Wellezo.Dravalin.Log;
using Wellezo.Dravalin.JSON;

namespace Wellezo.Dravalin.Services.Graph
{
	public class PresenceInfo : GraphServiceDataCommon
	{
		public readonly Wellezo.Dravalin.Services.Common.Pid PlayerId;
	    
	    public readonly BondType Type;
	    
		public PresenceStatus Status;
		
		public PresenceInfo( Wellezo.Dravalin.Services.Common.Pid playerId, BondType type, PresenceStatus status, DateTime createdTime ) : base( createdTime )
		{
			this.PlayerId = playerId;
			this.Type = type;
			this.Status = status;
		}

	}
}
