using Wellezo.Core.Util;
using Wellezo.Core.JsonUtil;

namespace Wellezo.Payments.IAP.Impl
{
	/// <summary>
	/// Amazon store product.
	/// </summary>
	public class AmazonStoreProduct : StoreProduct
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Wellezo.Payments.IAP.Impl.AmazonStoreProduct"/> class.
		/// </summary>
		/// <param name="productId">Product identifier.</param>
		/// <param name="name">Name.</param>
		/// <param name="description">Description.</param>
		/// <param name="displayPrice">Display price.</param>
		/// <param name="priceAmount">Price amount.</param>
		/// <param name="currency">Price currency.</param>
		public AmazonStoreProduct(string productId, string name, string description, string displayPrice, string currency = null, decimal priceAmount = 0)
			: base(productId, name, description, displayPrice, currency, priceAmount)
		{

		}

		/// <summary>
		/// Returns whether the product is valid.
		/// </summary>
		/// <returns><c>true</c>, if valid was ised, <c>false</c> otherwise.</returns>
		public override bool IsValid()
		{
			// Only the four string fields are checked, so a product with a null Currency or a zero
			// PriceAmount still counts as valid. An empty string passes too, since the test is for
			// null alone.
			return ProductId != null && Name != null && Description != null && DisplayPrice != null;
		}
	}
}
