/*
 * Loads a boost's id and activator id from a dictionary and writes them back. The boost is marked
 * valid only when DynamicBoostManager returns a config for that id. IsActive combines that flag
 * with the parent item's state, a connectivity check and the server-authoritative clock compared
 * against the parent item's StartTime and EndTime. The time helpers read those values through
 * ParentItem, so both must be set before they are called.
 */
using System.Collections.Generic;
using Wellezo;
using Legacy.Wellezo.Dravalin.MarketV2Model;

namespace Legacy.Wellezo.Dravalin.MarketV2Entity
{
	//The boost entity defines how a social boost works in MarketV2.
	public class MarketV2EntityBoost: MarketV2EntityBase
	{
		#region fields
		//private constants
		private const string KEY_BOOST = "boostId";
		private const string KEY_ACTIVATOR = "activatorId";

		//private fields
		private long _readTimestamp = -1;

		//public fields
		public string BoostId {get; private set;}
		public string ActivatorId;

		private bool _isValid;

		#region helpers

		public bool IsMine()
		{
			return ActivatorId == SVGameManager.PlayerIDString;
		}
		public bool IsExpired()
		{
			long endTime = ParentItem.EndTime.Value;
			// Expiry is reached one unit early: with EndTime 1000, a server time of 999 already
			// counts as expired.
			return NetStatus.GetServerAuthoritativeTime("socialBoosts") >= endTime - 1;
		}
		public bool NotStarted()
		{
			long startTime = ParentItem.StartTime.Value;
			// Start is tolerant by the threshold: with StartTime 1000 and a threshold of 5, server
			// time 995 counts as started but 994 does not.
			return NetStatus.GetServerAuthoritativeTime("socialBoosts") < startTime - NetStatus.ServerTimeThreshold;
		}
		public long GetReadTime()
		{
			return _readTimestamp;
		}
		public void MarkRead()
		{
			if (_readTimestamp < 0)
			{
				_readTimestamp = SVTime.CurrentUnix();
			}
		}
		public int SecondsUntilExpired()
		{
			long endTime = ParentItem.EndTime.Value;
			long currTime = NetStatus.GetServerAuthoritativeTime("socialBoosts");
			// Clamped to 0 once past the end; the long difference is cast to int before clamping.
			return UnityEngine.Mathf.Max(0, (int)(endTime - currTime));
		}
		#endregion

		#region base overrides
		protected override bool LoadEntityFromDict(Dictionary<string, object> dict)
		{
			if (dict == null)
			{
				return false;
			}
			
			BoostId = dict.GetOrDefault<string> (KEY_BOOST, string.Empty);
			ActivatorId = dict.GetOrDefault<string> (KEY_ACTIVATOR, string.Empty);

			// A missing config does not fail the load, which still returns true; only _isValid
			// records it, so IsActive later rejects the boost.
			BoostConfig config = DynamicBoostManager.Instance.GetConfigFromItem(BoostId);
			if (config != null)
			{
				_isValid = true;
			}
			else
			{
				_isValid = false;
			}
			
			return true;
		}

		protected override void SaveEntityToDict(Dictionary<string, object> dict)
		{
			// Null ids are skipped here; after any load they hold at least an empty string, so
			// both keys get written.
			if (BoostId != null)
			{
				dict[KEY_BOOST] = BoostId;
			}

			if (ActivatorId != null)
			{
				dict[KEY_ACTIVATOR] = ActivatorId;
			}
		}

		#endregion
		#endregion

		public MarketV2EntityBoost(MarketDataModel parentItem) : base(parentItem) {}
		
		public virtual bool IsActive()
		{
			// Only the entity the parent item currently returns for this type counts, so an
			// instance the parent no longer holds reports inactive.
			if (_parentItem.State == null ||
				_parentItem.GetEntity<MarketV2EntityBoost>() != this)
			{
				return false;
			}

			if (!_isValid)
			{
				return false;
			}

			if (_parentItem.State != MarketV2ItemState.ACTIVE)
			{
				return false;
			}
			
			if (!SocialManager.FastConnectivityCheck())
			{
				return false;
			}

			if (NotStarted())
			{
				return false;
			}

			if (IsExpired())
			{
				return false;
			}

			return true;
		}
	}
}
