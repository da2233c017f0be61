// Stand-in for the web farm, the game's web version whose player sends goods to the mobile farm's
// back forty: the service is not rebuilt. It keeps the packages sent to each player (the sending
// farm's name, the item and the amount) until the player claims them, and answers a player's
// waiting packages.
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	/// <summary>One package of goods the web farm sent.</summary>
	public class WebFarmPackage
	{
		public string Id;
		public string PlayerId;
		public string FarmName;
		public string ItemId;
		public int Amount;
	}

	public class WebFarm
	{
		readonly List<WebFarmPackage> _packages = new List<WebFarmPackage>();
		int _lastId;

		/// <summary>The web farm of the name sends the player amount of the item.</summary>
		public WebFarmPackage Send(string playerId, string farmName, string itemId, int amount)
		{
			var package = new WebFarmPackage { Id = (++_lastId).ToString(), PlayerId = playerId, FarmName = farmName, ItemId = itemId, Amount = amount };
			_packages.Add(package);
			return package;
		}

		/// <summary>The packages waiting for the player, oldest first.</summary>
		public IList<WebFarmPackage> Waiting(string playerId)
		{
			return _packages.Where(p => p.PlayerId == playerId).ToList();
		}

		/// <summary>The player takes the package; false when it is not waiting for them.</summary>
		public bool Claim(string playerId, string id)
		{
			return _packages.RemoveAll(p => p.PlayerId == playerId && p.Id == id) > 0;
		}
	}
}
