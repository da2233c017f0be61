/*
 * Abstract base holding an app ID and player ID, both readonly once the constructor sets them.
 */
using Wellezo.Dravalin.Services.Common;

namespace Wellezo.Dravalin.Services.Graph
{
	public abstract class AdditionCommon
	{
		public readonly string AppId;
		public readonly Pid PlayerId;

		public AdditionCommon(string appId, Pid playerId)
		{
			this.AppId = appId;
			this.PlayerId = playerId;
		}
	}   
}
