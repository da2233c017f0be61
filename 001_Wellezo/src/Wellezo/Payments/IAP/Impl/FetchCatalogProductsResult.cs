using System;
using System.Collections.Generic;
using Wellezo.Core.Util;

namespace Wellezo.Payments.IAP.Impl
{
    /// <summary>
    /// Result from fetching catalog products from the IAP service.
    /// </summary>
    public class FetchCatalogProductsResult : Result<FetchCatalogProductsError>
    {
        /// <summary>
        /// Constructor for a successful result.
        /// </summary>
        /// <param name="catalogProducts">Defines a collection of CatalogProducts</param>
        /// <param name="catalogTimestamp">Defines the timestamp returned from the backend</param>
        public FetchCatalogProductsResult(List<CatalogProduct> catalogProducts, DateTime catalogTimestamp)
        {
            // The list is stored by reference, so later changes made by the caller will show
            // through this result.
            this.CatalogProducts = catalogProducts;
            // The timestamp comes from the backend and is kept as given, with no conversion
            // between local time and UTC here.
            this.CatalogTimestamp = catalogTimestamp;
        }

        /// <summary>
        /// Constructor for a failed result.
        /// </summary>
        /// <param name="error">Failure code</param>
        /// <param name="message">Optional supporting message</param>
        /// <param name="innerError">Optional inner error info</param>
        /// <param name="ex">Exception, if a failure occurred due to exception.</param>
        public FetchCatalogProductsResult(FetchCatalogProductsError error,
            string message = null, ErrorInfo innerError = null, Exception ex = null)
            : base(new ErrorInfo<FetchCatalogProductsError>(error, message, innerError, ex))
        {
        }

        /// <summary>
        /// Valid catalog products.
        /// </summary>
        public List<CatalogProduct> CatalogProducts { get; private set; }

        /// <summary>
        /// The timestamp returned from the backend for the catalog
        /// </summary>
        public DateTime CatalogTimestamp { get; private set; }
    }
}
