using System;
using System.Collections.Generic;
using Wellezo.Core.Util;
using Wellezo.Core.ZLogger;

namespace Wellezo.Payments.IAP.Impl
{
	/// <summary>
	/// Server returned catalog item.
	/// </summary>
	public class CatalogProduct 
    {
        public CatalogProduct()
		{
		}

		/// <summary>
		/// Gets the product code.
		/// </summary>
		/// <value>The product code.</value>
		public string ProductCode { get; private set; }

		/// <summary>
		/// Gets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		[Obsolete("Use ProductCode instead")]
        public string Id
        {
			// This forwards to ProductCode, so both names always return the same value. It only
			// exists for callers still using the old name.
			get
            {
				return ProductCode;
			}
		}

		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; private set; }

		/// <summary>
		/// Gets the USD amount.
		/// </summary>
		/// <value>The USD amount.</value>
		public decimal UsdAmount { get; private set; }

		/// <summary>
		/// Gets the game sku identifier.
		/// </summary>
		/// <value>The game sku identifier.</value>
		public int GameSkuId { get; private set; }

		/// <summary>
		/// Gets the product identifier.
		/// </summary>
		/// <value>The product identifier.</value>
		public string ProductId { get; private set; }

		/// <summary>
		/// Gets the category.
		/// </summary>
		/// <value>The category.</value>
		public string Category { get; private set; }

		/// <summary>
		/// Gets the image URL.
		/// </summary>
		/// <value>The image URL.</value>
		public string ImageUrl { get;  private set; }

		/// <summary>
		/// Gets the priority.
		/// </summary>
		/// <value>The priority.</value>
		public int Priority { get; private set; }

		/// <summary>
		/// Gets the tags.
		/// </summary>
		/// <value>The tags.</value>
		public List<string> Tags { get;  private set; }

		/// <summary>
		/// Gets the metadata.
		/// </summary>
		/// <value>The metadata.</value>
		public Dictionary<string, object> Metadata { get; private set; }

		/// <summary>
		/// Gets the adjustments.
		/// </summary>
		/// <value>The adjustments.</value>
		public Dictionary<string, long> Adjustments { get; private set; }

		/// <summary>
		/// Returns whether the product has the necessary data fields.
		/// </summary>
		/// <returns><c>true</c>, if valid was ised, <c>false</c> otherwise.</returns>
		public bool IsValid()
		{
			// Only the code and the store id are required here. Name, price, tags and the other
			// fields may be null or zero.
			return ProductCode != null && ProductId != null;
		}

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="Wellezo.Payments.IAP.Impl.CatalogProduct"/>.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the current <see cref="Wellezo.Payments.IAP.Impl.CatalogProduct"/>.</returns>
		public override string ToString()
		{
			return string.Format("ProductCode={0} Name={1}, UsdAmount={2}, GameSkuId={3}, ProductId={4}, Category={5}, ImageUrl={6}, Priority={7}, Tags={8}, Metadata={9}, Adjustments={10}]", 
			                     ProductCode, Name, UsdAmount, GameSkuId, ProductId, Category, ImageUrl, Priority,
			                     PrintUtil.CollectionToString(Tags), PrintUtil.CollectionToString(Metadata), PrintUtil.CollectionToString(Adjustments));
		}

		/// <summary>
		/// Converts to dictionary.
		/// </summary>
		/// <returns>The dictionary.</returns>
		public Dictionary<string, object> ToDictionary()
		{
			// Unlike ProductCode, the string fields are added even when null, so those keys are
			// always present. Tags, metadata and adjustments are added only when non-null.
			var dict = new Dictionary<string, object>(10);

			dict.Add("name", Name);
			// UsdAmount is stored as a double, which can lose decimal precision on very fine
			// values. FromDictionary reads it back through GetDecimal.
			dict.Add("usd_amount", (double)UsdAmount);
			dict.Add("game_sku_id", GameSkuId);
			dict.Add("product_id", ProductId);
			dict.Add("category", Category);
			dict.Add("image_url", ImageUrl);
			dict.Add("priority", Priority);
			dict.Add("product_code", ProductCode);

			if (Tags != null)
			{
				// The tags are copied into a List<object> so the output holds plain object-typed
				// collections.
				var tagsList = new List<object>(Tags.Count);
				foreach (var tag in Tags)
				{
					tagsList.Add(tag);
				}
				dict.Add("tags", tagsList);
			}
			if (Metadata != null)
			{
				// This is a shallow copy: nested values inside the metadata are still shared with
				// this product.
				dict.Add("metadata", new Dictionary<string, object>(Metadata));
			}
			if (Adjustments != null)
			{
                // Long values are widened to object here. FromDictionary reads them back through
                // SafeForEach<long>.
                var adjustments = new Dictionary<string, object>(Adjustments.Count);
				foreach(var kvp in Adjustments)
				{
					adjustments[kvp.Key] = kvp.Value;
				}
				dict.Add("adjustments", adjustments);
			}
				
			return dict;
		}

        /// <summary>
        /// Returns a new CatalogProduct from a dictionary.
        /// </summary>
        /// <returns>The catalog product.</returns>
        public static CatalogProduct FromDictionary(Dictionary<string, object> dict)
		{
			#region property assignment
            var tagsList = Wellezo.Core.Util.CollectionsUtil.GetList<string>(dict, "tags");
			var metadata = Wellezo.Core.Util.CollectionsUtil.GetDictionaryOrDefault(dict, "metadata");

            Dictionary<string, long> adjustments = null;
			var adjustmentsDict = Wellezo.Core.Util.CollectionsUtil.GetDictionaryOrDefault(dict, "adjustments");
            // This uses adjustmentsDict.Count with no null check, so it relies on
            // GetDictionaryOrDefault returning a non-null dictionary when the key is missing. As a
            // result, a deserialized product always has a non-null Adjustments, possibly empty.
            adjustments = new Dictionary<string, long>(adjustmentsDict.Count);
			// Entries go through SafeForEach<long>, and a duplicate key overwrites the earlier
			// value.
			Core.Util.CollectionsUtil.SafeForEach<long>(adjustmentsDict, (key, value) => adjustments[key] = value);

			object productCode = null;
			// "product_code" wins when present and non-null. Otherwise the legacy "id" key is
			// used, so older payloads still load.
			if(!dict.TryGetValue("product_code", out productCode) || productCode == null)
			{
				productCode = Wellezo.Core.Util.CollectionsUtil.GetObject(dict, "id");
			}
			#endregion

            // Any product code that is not a string becomes null through the as-cast, which then
            // makes IsValid return false.
            return new CatalogProduct {
                ProductCode = productCode as string,
                Name = Wellezo.Core.Util.CollectionsUtil.GetString(dict, "name"),
                UsdAmount = Wellezo.Core.Util.CollectionsUtil.GetDecimal(dict, "usd_amount", 0),
                GameSkuId = Wellezo.Core.Util.CollectionsUtil.GetInt(dict, "game_sku_id", 0),
                ProductId = Wellezo.Core.Util.CollectionsUtil.GetString(dict, "product_id"),
                Category = Wellezo.Core.Util.CollectionsUtil.GetString(dict, "category"),
                ImageUrl = Wellezo.Core.Util.CollectionsUtil.GetString(dict, "image_url"),
                Priority = Wellezo.Core.Util.CollectionsUtil.GetInt(dict, "priority", 0),
                Tags = tagsList,
                Metadata = metadata,
                Adjustments = adjustments
            };
        }
	}
}
