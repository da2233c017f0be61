// Stand-in for the platform's app store (the billing service of the device's store app: Apple, Google Play, Amazon),
// which can't be had here. It lists the game's products with their prices and answers a purchase as not paid
// (cancelled), unless a test's own call has set ApprovePurchases; nothing else sets it. A paid transaction stays open
// until the game finishes it.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace AppStoreStandIn
{
	public class AppStore
	{
		public class Product
		{
			public Product(string id, string title, decimal price)
			{
				Id = id;
				Title = title;
				Price = price;
			}

			public string Id { get; }

			public string Title { get; }

			public decimal Price { get; }

			public string Currency { get { return "USD"; } }

			public string DisplayPrice { get { return "$" + Price.ToString("0.00", CultureInfo.InvariantCulture); } }
		}

		/// <summary>The products listed for the game in the store's console.</summary>
		public static readonly Product[] Products =
		{
			new Product("starterpack_01", "Starter Pack", 4.99m),
			new Product("starterpack_02", "Starter Pack", 2.99m),
			new Product("starterpack_03", "Starter Pack", 1.99m),
			new Product("coins_small", "Pile of Coins", 0.99m),
			new Product("flashsale_coins", "Chest of Coins", 9.99m),
			new Product("animal_xp_boost_experiment_medium", "Animal XP Boost", 1.99m),
		};

		private readonly Dictionary<string, string> _open = new Dictionary<string, string>();

		/// <summary>Whether the player pays; only a test sets it.</summary>
		public bool ApprovePurchases { get; set; }

		/// <summary>Transactions finished by the game, by id.</summary>
		public List<string> Finished { get; } = new List<string>();

		public IEnumerable<Product> GetProducts(IEnumerable<string> productIds)
		{
			return Products.Where(p => productIds.Contains(p.Id));
		}

		/// <summary>
		/// Asks the player to pay for the product: the transaction's id, product and state
		/// ("purchased", "cancelled", or "failed" for a product the store doesn't list).
		/// </summary>
		public Dictionary<string, object> Purchase(string productId)
		{
			// The store's ids are unique for good, not only within one start of the game.
			string id = "txn_" + System.Guid.NewGuid().ToString("N");
			string state = !Products.Any(p => p.Id == productId) ? "failed" : ApprovePurchases ? "purchased" : "cancelled";
			if (state == "purchased")
			{
				_open[id] = productId;
			}
			return new Dictionary<string, object> { { "transaction_id", id }, { "product_id", productId }, { "state", state } };
		}

		/// <summary>Closes a paid transaction; false when it isn't open.</summary>
		public bool Finish(string transactionId)
		{
			if (!_open.Remove(transactionId))
			{
				return false;
			}
			Finished.Add(transactionId);
			return true;
		}
	}
}
