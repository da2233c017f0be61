/*
 * Abstract contract for loading and saving a CachedCatalog, with each outcome returned as a
 * Result.
 */
using Wellezo.Payments.IAP.Impl;

namespace Wellezo.Payments.IAP.Impl
{
    using Wellezo.Core.Util;

    public abstract class CatalogSerializerBase
	{
		public abstract Result<CachedCatalog, CatalogSerializerError> Load();
        public abstract Result Save(CachedCatalog catalog);
	}
}
