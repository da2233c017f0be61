namespace Wellezo.Payments.IAP
{
    /// <summary>
    /// Codes sit in separate hundreds: -2100 for catalog and -2200 for store, the same ranges the
    /// detailed Impl errors use.
    /// </summary>
    public enum FetchProductsError
    {
        NotInitialized = -1000, // Service was not initialized
        FetchingProductsAlreadyInProgress = -2000, // Because the Wellezo IAP Service automatically updates the content on service events (login / logout / purchase / etc) we need to be careful with possible fetching loops, which will result in triggering this error
        FetchCatalogFailed = -2100, // The call to the catalog failed
        FetchStoreProductsFailed = -2200, // The call to the store failed
    }
}
