// Stand-in for the maker's cruise backend, a part of the game's server: it lists the club's
// cruise orders on the market (target: the club), picked from the visitors' orders of the cruise's
// data that the game hands over, keeps who claimed, skipped, trashed and
// completed which, and adds each completed order's happiness to the club and the member, posted
// on the cruise's club leaderboard and the club's contributor leaderboard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	public class CruiseShips
	{
		readonly GameServer _server;
		readonly Random _random = new Random(7);

		public CruiseShips(GameServer server)
		{
			_server = server;
		}

		/// <summary>The members who opted out of their club's cruises, as "club/player".</summary>
		public HashSet<string> OptedOut { get; } = new HashSet<string>();

		/// <summary>Keeps whether the club's member takes part in its cruises.</summary>
		public string OptInOut(string clubId, string memberId, bool optedIn)
		{
			if (clubId == null)
			{
				return "UNKNOWN";
			}
			if (optedIn) OptedOut.Remove(clubId + "/" + memberId); else OptedOut.Add(clubId + "/" + memberId);
			return "OK";
		}

		/// <summary>The happiness each club gathered, by cruise and club id.</summary>
		public Dictionary<string, long> ClubHappiness { get; } = new Dictionary<string, long>();

		/// <summary>The happiness each member gave, by cruise, club and player id.</summary>
		public Dictionary<string, long> MemberHappiness { get; } = new Dictionary<string, long>();

		/// <summary>A visitor's order as the cruise's data gives it: the visitor, the items it asks for and its rewards.</summary>
		public class VisitorOrder
		{
			public int VisitorId;
			public Dictionary<string, int> Tasks;
			public Dictionary<string, int> Rewards;
		}

		/// <summary>
		/// Lists count orders for the club, each one of the cruise's visitors' orders picked at random,
		/// open until endTime; while the club's board still has orders, the new ones wait out the
		/// cooldown first.
		/// </summary>
		public string GenerateOrders(string clubId, string cruiseId, IList<VisitorOrder> orders, int count, long endTime, long cooldownSeconds)
		{
			if (clubId == null) return "CRUISESHIPS_NOT_IN_CLUB";
			if (orders == null || orders.Count == 0) return "CRUISESHIPS_ORDER_NOT_AVAILABLE";
			bool cooldown = _server.Market.ItemsFor(clubId).Any(i => i.Type == "CruiseShipOrder" && (string)i.Data["cruiseId"] == cruiseId);
			for (int i = 0; i < count; i++)
			{
				VisitorOrder order = orders[_random.Next(orders.Count)];
				var tasks = order.Tasks.ToDictionary(t => t.Key, t => (object)t.Value);
				var rewards = order.Rewards.ToDictionary(r => r.Key, r => (object)r.Value);
				var item = _server.Market.List(clubId, clubId, "CruiseShipOrder", new Dictionary<string, object> { { "tasks", tasks }, { "rewards", rewards }, { "visitorId", order.VisitorId }, { "cruiseId", cruiseId }, { "endTime", endTime }, { "hasCooldown", cooldown }, { "startTime", _server.Now + (cooldown ? cooldownSeconds : 0) } });
				item.EndTime = endTime;
			}
			return "OK";
		}

		/// <summary>The club's order to act on, if it is active (or, with claimedBy, claimed by that player).</summary>
		MarketItem Order(string clubId, string orderId, string claimedBy)
		{
			MarketItem item = _server.Market.Find(orderId);
			return item == null || item.TargetId != clubId || item.Type != "CruiseShipOrder" ? null
				: claimedBy == null ? (item.State == "ACTIVE" ? item : null) : (item.State == "CLOSED" && item.BuyerId == claimedBy ? item : null);
		}

		public string Claim(string playerId, string clubId, string orderId)
		{
			MarketItem item = Order(clubId, orderId, null);
			if (item == null) return "CRUISESHIPS_ORDER_NOT_FOUND";
			item.State = "CLOSED";
			item.BuyerId = playerId;
			return "OK";
		}

		/// <summary>Skips an order on the board: it is cancelled and nobody can claim it.</summary>
		public string Skip(string playerId, string clubId, string orderId)
		{
			MarketItem item = Order(clubId, orderId, null) ?? Order(clubId, orderId, playerId);
			if (item == null) return "CRUISESHIPS_ORDER_NOT_FOUND";
			item.State = "CANCELLED";
			return "OK";
		}

		/// <summary>Trashes an order the player claimed: it is cancelled and frees the player's slot.</summary>
		public string Trash(string playerId, string clubId, string orderId)
		{
			MarketItem item = Order(clubId, orderId, playerId);
			if (item == null) return "CRUISESHIPS_ORDER_NOT_FOUND";
			item.State = "CANCELLED";
			return "OK";
		}

		/// <summary>Completes an order the player claimed; the happiness added is doubled when boosted.</summary>
		public string Complete(string playerId, string clubId, string orderId, bool boosted, out int added)
		{
			added = 0;
			MarketItem item = Order(clubId, orderId, playerId);
			if (item == null) return "CRUISESHIPS_ORDER_NOT_FOUND";
			item.State = "REWARDED";
			var rewards = (Dictionary<string, object>)item.Data["rewards"];
			added = (rewards.TryGetValue("happiness", out object happiness) ? Convert.ToInt32(happiness) : 0) * (boosted ? 2 : 1);
			string cruise = (string)item.Data["cruiseId"];
			string club = cruise + "/" + clubId, member = club + "/" + playerId;
			ClubHappiness[club] = (ClubHappiness.TryGetValue(club, out long c) ? c : 0) + added;
			MemberHappiness[member] = (MemberHappiness.TryGetValue(member, out long m) ? m : 0) + added;
			_server.Leaderboards.Post("cruise_guild---" + cruise, 0, clubId, ClubHappiness[club]);
			_server.Leaderboards.Post("cruise_contributor---" + cruise + "_" + clubId, 0, playerId, MemberHappiness[member]);
			return "OK";
		}
	}
}
