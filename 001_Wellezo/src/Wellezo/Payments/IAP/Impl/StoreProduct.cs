namespace Wellezo.Payments.IAP.Impl
{
	/// <summary>A product as the platform's store lists it, with its price in the player's currency.</summary>
	public class StoreProduct
	{
		public StoreProduct(string productId, string name, string description, string displayPrice, string currency = null, decimal priceAmount = 0)
		{
			ProductId = productId;
			Name = name;
			Description = description;
			DisplayPrice = displayPrice;
			Currency = currency;
			PriceAmount = priceAmount;
		}

		public string ProductId { get; private set; }

		public string Name { get; private set; }

		public string Description { get; private set; }

		public string DisplayPrice { get; private set; }

		public string Currency { get; private set; }

		public decimal PriceAmount { get; private set; }

		/// <summary>Whether the store gave the product an id, a name and a price.</summary>
		public virtual bool IsValid()
		{
			return ProductId != null && Name != null && DisplayPrice != null;
		}

		public override string ToString()
		{
			return ProductId + " " + DisplayPrice;
		}
	}
}
