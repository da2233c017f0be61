/*
 * Holds cruise-ship data parsed from a market item's dictionary: reward amounts, cruise and
 * leaderboard ids, a cooldown flag, a visitor id, and start and end timestamps. LoadEntityFromDict
 * rebuilds rewards from the "rewards" sub-dictionary, converting each value to int.
 * SaveEntityToDict writes the same keys plus a top-level "happiness" value. Cooldown and expiry
 * checks compare the stored timestamps with server time. IsValid and IsClaimed are virtual
 * defaults returning true and false, and IsClaimedById builds on whichever IsClaimed a subclass
 * supplies.
 */
using System;
using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.MarketV2Model;
using Wellezo;

using Wellezo.Core.JsonSerializer;

namespace Legacy.Wellezo.Dravalin.MarketV2Entity
{
	public class MarketV2EntityCruiseShipBase: MarketV2EntityBase
	{
		#region consts
		public const string REWARDS_KEY = "rewards";
		#endregion consts

		#region fields
		protected bool _hasCooldown;
		protected int _visitorId;
		protected long _startTimeStamp;
		protected long _endTimeStamp;
		protected string _cruiseId = string.Empty;
		protected string _leaderboardId = string.Empty;
		/// <summary>
		/// Empty until a load, so HappinessAmount and XpAmount return 0 for any key not present.
		/// </summary>
		protected Dictionary<string, object> _rewardDict = new Dictionary<string, object>(0);
		#endregion fields
		
		#region ctor
		public MarketV2EntityCruiseShipBase(MarketDataModel parentItem): base (parentItem)
		{
		}

		public MarketV2EntityCruiseShipBase ()
		{
		}
		#endregion ctor
		
		#region public properties
		public int HappinessAmount
		{
			get
			{
				if (_rewardDict != null && _rewardDict.ContainsKey("happiness"))
				{
					return Convert.ToInt32(_rewardDict["happiness"]);
				}
				return 0;
			}
		}

		public int XpAmount
		{
			get
			{
				if (_rewardDict != null && _rewardDict.ContainsKey("xp"))
				{
					return Convert.ToInt32(_rewardDict["xp"]);
				}
				return 0;
			}
		}
		#endregion
		
		#region methods
		public bool HasCooldown ()
		{
			return _hasCooldown;
		}

		public long GetStartTimestamp()
		{
			return _startTimeStamp;
		}

		public long GetTimeTillCooldownEnds()
		{
			long serverTime = NetStatus.GetServerAuthoritativeTime(null);
			// Cooldown lasts until the start timestamp: with a start of 1000 and a server time of
			// 940, 60 remains; from 1000 on the result is 0.
			return _startTimeStamp > serverTime ? _startTimeStamp - serverTime : 0;
		}

		public bool IsInCooldown()
		{
			// A cancelled parent item is never in cooldown, even with time remaining.
			return HasCooldown() && GetTimeTillCooldownEnds() > 0 && ParentItem.State != MarketV2ItemState.CANCELLED;
		}
		
		public bool IsExpired ()
		{
			// Uses NetStatus.ServerTime, whereas the cooldown check uses
			// GetServerAuthoritativeTime.
			return NetStatus.ServerTime >= _endTimeStamp;
		}

		public bool IsClaimedById(string id)
		{
			return this.IsClaimed() && ParentItem.BuyerId == id;
		}

		public string GetOwnerId()
		{
			return ParentItem.BuyerId;
		}
		
		public string GetOrderId()
		{
			if (_parentItem == null)
			{
				return String.Empty;
			}
			
			return _parentItem.MarketId;
		}

		public int GetVisitorId()
		{
			return _visitorId;
		}

		public virtual bool IsValid()
		{
			return true;
		}

		public virtual bool IsClaimed()
		{
			return false;
		}
		#endregion methods
		#region Overrides
		protected override bool LoadEntityFromDict (Dictionary <string, object> dict)
		{
			if (dict == null)
			{
				return false;
			}

			try {
				// Reset before parsing so a reload drops rewards from an earlier load. A
				// non-dictionary value logs an error but does not fail the load, leaving rewards
				// empty.
				_rewardDict = new Dictionary<string, object> ();
				if (dict.ContainsKey (REWARDS_KEY))
				{
					var rewardValue = dict [REWARDS_KEY];
					if (rewardValue is Dictionary <string, object>)
					{
						var rewards = rewardValue as Dictionary <string, object>;
						
						foreach (var item in rewards)
						{
							// A value Convert.ToInt32 cannot handle throws; the catch then returns
							// false, and the fields read after this point keep their previous
							// values.
							_rewardDict [item.Key] = Convert.ToInt32(item.Value);
						}
						
					} else
					{
						CruiseShipManager.Error ("Reward dict was not in a readable format");
					}
				}

				_cruiseId = dict.GetOrDefault <string> ("cruiseId", string.Empty);
				_leaderboardId = dict.GetOrDefault <string> ("leaderboardId", string.Empty);
				_hasCooldown = dict.GetOrDefault <bool> ("hasCooldown");
				_visitorId = dict.GetOrDefault<int> ("visitorId");
				_startTimeStamp = dict.GetOrDefault<long>("startTime");
				_endTimeStamp = dict.GetOrDefault<long>("endTime");
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		protected override void SaveEntityToDict (Dictionary <string, object> dict)
		{	
			// Add throws if the dictionary already has any of these keys, so callers must pass one
			// without them.
			dict.Add (REWARDS_KEY, _rewardDict);
			dict.Add ("cruiseId", _cruiseId);
			dict.Add ("leaderboardId", _leaderboardId);
			dict.Add ("hasCooldown", _hasCooldown);
			dict.Add ("visitorId", _visitorId);
			dict.Add ("startTime", _startTimeStamp);
			dict.Add ("endTime", _endTimeStamp);
			// Written beside the rewards entry, but LoadEntityFromDict does not read a top-level
			// "happiness" back.
			dict.Add ("happiness", HappinessAmount);
		}
		#endregion
	}
}
