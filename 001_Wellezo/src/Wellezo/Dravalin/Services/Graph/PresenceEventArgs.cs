/*
 * Event argument that wraps one PresenceInfo in a readonly field, set only by its constructor.
 */
using System;
using Wellezo.Dravalin.Debug;
using Wellezo.Dravalin.Services.Common;

namespace Wellezo.Dravalin.Services.Graph
{
	public class PresenceEventArgs : EventArgs
	{
		public readonly PresenceInfo PresenceInfo;
		public PresenceEventArgs (PresenceInfo presenceInfo)
		{
			this.PresenceInfo = presenceInfo;
		}
	}

}
