namespace Wellezo.Payments.IAP.Impl
{
    /// <summary>
    /// Detailed catalog codes in the -2100 range; RequestFailed matches
    /// FetchProductsError.FetchCatalogFailed.
    /// </summary>
    public enum FetchCatalogProductsError
    {
        RequestFailed = -2100, // The call to the catalog failed
        EmptyResponse = -2110, // Catalog response did not have data.
        InvalidResponse = -2120, // Catalog response JSON was not valid.
        InvalidDigest = -2130, // Digest not valid for data.
        NoProducts = -2140, // Catalog had no products.
    }
}
