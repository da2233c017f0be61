// Stand-in for the maker's market service (gifts, invite rewards and boosts between players): the service
// is not rebuilt. It keeps the items that players list for one another (owner, target player,
// type, entity data, state, buys) and answers from them: a player's incoming items, a buy (which
// closes the item) and an owner's close.
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	/// <summary>One listed item, as the market keeps it.</summary>
	public class MarketItem
	{
		public string Id;
		public string OwnerId;
		public string TargetId;
		public string Type;
		public string State = "ACTIVE";
		public string BuyerId;
		public int Buys;
		public long StartTime;
		public long EndTime;
		public Dictionary<string, object> Data;
	}

	public class Market
	{
		readonly GameServer _server;
		readonly List<MarketItem> _items = new List<MarketItem>();

		public Market(GameServer server)
		{
			_server = server;
		}

		/// <summary>Lists an item of the owner's for the target player, starting now.</summary>
		public MarketItem List(string ownerId, string targetId, string type, Dictionary<string, object> data)
		{
			var item = new MarketItem { Id = (_items.Count + 1).ToString(), OwnerId = ownerId, TargetId = targetId, Type = type, StartTime = _server.Now, Data = data };
			_items.Add(item);
			return item;
		}

		public MarketItem Find(string id)
		{
			return _items.FirstOrDefault(i => i.Id == id);
		}

		/// <summary>The active items listed for the player.</summary>
		public IList<MarketItem> ItemsFor(string playerId)
		{
			return _items.Where(i => i.TargetId == playerId && i.State == "ACTIVE").ToList();
		}

		/// <summary>
		/// Buys the item for the player and closes it; answers a status: OK, NOT_FOUND, NOT_ACTIVE,
		/// or OWN_ITEM (an owner cannot buy their own item).
		/// </summary>
		public string Buy(string playerId, string id, int quantity)
		{
			MarketItem item = Find(id);
			string status = item == null ? "NOT_FOUND" : item.State != "ACTIVE" ? "NOT_ACTIVE" : item.OwnerId == playerId ? "OWN_ITEM" : "OK";
			if (status == "OK")
			{
				item.Buys += quantity;
				item.BuyerId = playerId;
				item.State = "CLOSED";
			}
			return status;
		}

		/// <summary>Closes an item of the owner's; answers OK, NOT_FOUND or NOT_OWNER.</summary>
		public string Close(string playerId, string id)
		{
			MarketItem item = Find(id);
			string status = item == null ? "NOT_FOUND" : item.OwnerId != playerId ? "NOT_OWNER" : "OK";
			if (status == "OK")
			{
				item.State = "CLOSED";
			}
			return status;
		}
	}
}
