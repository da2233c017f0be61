using System;
using System.Collections.Generic;
using Wellezo.Core.Util;

namespace Wellezo.Payments.IAP.Impl
{
	/// <summary>
	/// Data model for storing a catalog in the CatalogStore.
	/// </summary>
    public class CachedCatalog
    {
        /// <summary>
        /// The items sequence is stored as given, without copying or a null check. A lazy sequence
        /// is therefore re-enumerated on every read, including by ToString.
        /// </summary>
        public CachedCatalog(IEnumerable<PurchasableItem> items, DateTime catalogTimestamp)
		{
			Items = items;
			// The timestamp is kept exactly as passed, so whatever kind the caller used (local or
			// UTC) carries through to any staleness comparison.
			CatalogTimestamp = catalogTimestamp;
		}

		/// <summary>
		/// Gets the items.
		/// </summary>
		/// <value>The items.</value>
		public IEnumerable<PurchasableItem> Items { get; private set; }

		/// <summary>
		/// Gets the time the catalog was refreshed.
		/// </summary>
		public DateTime CatalogTimestamp { get; private set; }

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="Wellezo.Payments.IAP.Impl.CachedCatalog"/>.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents the current <see cref="Wellezo.Payments.IAP.Impl.CachedCatalog"/>.</returns>
		public override string ToString()
		{
			// This formats the whole item sequence, so its cost grows with catalog size and it
			// enumerates Items once more.
			return string.Format("[Items={0}, CatalogTimestamp={1}]", 
			                     Core.Util.CollectionsUtil.GetCollectionAsString(Items), 
			                     CatalogTimestamp);
		}
	}
}
