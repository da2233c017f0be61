using System.Collections.Generic;

namespace Wellezo.Payments.IAP
{
	/// <summary>A request to buy one product from the store, with the game's metadata for it.</summary>
	public class PurchaseRequest
	{
		public PurchaseRequest(string productId, Dictionary<string, object> metadata)
		{
			ProductId = productId;
			Metadata = metadata;
		}

		public string ProductId { get; private set; }

		public Dictionary<string, object> Metadata { get; private set; }

		/// <summary>The catalog's item for the product, when the purchaser knows it.</summary>
		public PurchasableItem PurchasableItem { get; set; }
	}
}
