using System.Collections.ObjectModel;
using System.Text;
using Wellezo.Core.Util;

namespace Wellezo.Payments.IAP.Impl
{
    /// <summary>
    /// Result from fetching products from the In app purchase store.
    /// </summary>
    public class FetchStoreProductsResult : Result<FetchStoreProductsError>
    {
        /// <summary>
        /// Constructor for a failed result.
        /// </summary>
        /// <param name="fetchError">Failure code</param>
        /// <param name="message">Optional supporting message</param>
        /// <param name="innerError">Optional inner error info</param>
        /// <param name="e">Exception, if a failure occurred due to exception.</param>
        public FetchStoreProductsResult(FetchStoreProductsError fetchError,
            string message = null, ErrorInfo innerError = null, System.Exception e = null)
            : base(new ErrorInfo<FetchStoreProductsError>(fetchError, message, innerError, e))
        {
        }

        /// <summary>
        /// Success constructor. The base is left at its default state, and both collections are
        /// stored as given rather than copied.
        /// </summary>
        public FetchStoreProductsResult(ReadOnlyCollection<StoreProduct> storeProducts, ReadOnlyCollection<StoreProduct> invalidStoreProducts)
        {
            this.StoreProducts = storeProducts;
            this.InvalidStoreProducts = invalidStoreProducts;
        }

        /// <summary>
        /// Valid store products.
        /// </summary>
        public ReadOnlyCollection<StoreProduct> StoreProducts { get; private set; }

        /// <summary>
        /// Invalid store products.
        /// </summary>
        public ReadOnlyCollection<StoreProduct> InvalidStoreProducts { get; private set; }

        /// <summary>
        /// Generates string representation.
        /// </summary>
        /// <returns>String representation.</returns>
        public override string ToString()
        {
            // PeekSuccessful is used for the check, so building this string reads the success
            // state through that call rather than through IsSuccessful.
            StringBuilder builder = new StringBuilder("FetchStoreProductsResult: [ IsSuccessful = ").Append(PeekSuccessful());
            if (PeekSuccessful())
            {
                // Only the success branch lists products. It enumerates both collections, so on
                // success both must be non-null.
                builder.Append(", StoreProducts = [ ");
                // The first flag puts ", " between entries but not before the first one. For
                // entries A and B it writes "A, B". An empty collection writes "[  ]".
                bool first = true;
                foreach (StoreProduct product in StoreProducts)
                {
                    if (!first)
                    {
                        builder.Append(", ");
                    }
                    first = false;

                    builder.Append(product.ToString());
                }
                builder.Append(" ], InvalidStoreProducts = [ ");
                // The flag is reset so the invalid list gets its own separator handling.
                first = true;
                foreach (StoreProduct store_product in InvalidStoreProducts)
                {
                    if (!first)
                    {
                        builder.Append(", ");
                    }
                    first = false;

                    builder.Append(store_product.ToString());
                }
                builder.Append(" ] ]");
            }
            else
            {
                // A failed result prints only its error info, never the product lists, which are
                // unset in that case.
                builder.Append(", ErrorInfo = ").Append(ErrorInfo);
                builder.Append(" ]");
            }
            return builder.ToString();
        }
    }
}
