namespace Wellezo.Payments.IAP.Impl
{
    /// <summary>
    /// Detailed store codes in the -2200 range, under FetchProductsError.FetchStoreProductsFailed.
    /// </summary>
    public enum FetchStoreProductsError
    {
        EmptyResponse = -2210, // Store response did not have data.
        InvalidResponse = -2220, // Store response JSON was not valid.
        CouldNotReachStore = -2230, // We couldn't connect to the store.
    }
}
