using System;
using System.Collections.Generic;

namespace Legacy.Wellezo.Dravalin
{
	/// <summary>The player's open sessions, one for each social network.</summary>
	public class WellezoUsersessionManager
	{
		private readonly Dictionary<ZDKSNID, WellezoUsersession> _sessions = new Dictionary<ZDKSNID, WellezoUsersession>();

		public static readonly WellezoUsersessionManager Singleton = new WellezoUsersessionManager();

		/// <summary>The network's session, or null; one whose token has run out only with includeExpired.</summary>
		public WellezoUsersession GetSession(ZDKSNID snid, bool includeExpired)
		{
			WellezoUsersession session;
			DateTime expires;
			if (!_sessions.TryGetValue(snid, out session))
			{
				return null;
			}
			bool expired = DateTime.TryParse(session.Expires, out expires) && expires < SVDateTime.Now;
			return (includeExpired || !expired) ? session : null;
		}

		/// <summary>Keeps the session, in place of any earlier one on its network.</summary>
		public void AddSession(WellezoUsersession session)
		{
			_sessions[session.Snid] = session;
		}

		public void RemoveSession(ZDKSNID snid)
		{
			_sessions.Remove(snid);
		}
	}
}
