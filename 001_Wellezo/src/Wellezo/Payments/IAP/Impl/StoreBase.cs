using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Wellezo.Core.UnityUtil;
using Wellezo.Core.Util;

namespace Wellezo.Payments.IAP.Impl
{
    /// <summary>
    /// Defines the interface for the IAP stores. Also collects logic universal to all stores.
    /// </summary>
    public abstract class StoreBase : IDisposable
    {
        /// <summary>
        /// Initializes the store's internal logic for completing IAP transactions.
        ///
        /// This must be called before Purchase or FinishPurchase or callbacks will occur properly.
        /// </summary>
        /// <returns>Result whether it initialized fine or had an error.</returns>
        public abstract Task<Result> Initialize();


        /// <summary>
        /// Post-initialization if needed for calling anything during IAP.
        /// </summary>
        /// <returns>Whether the post initialization succeed.</returns>
        public abstract bool PostInitialize();

        /// <summary>
        /// Cleans up the store object and its resources. Cannot be used after this call.
        /// </summary>
        public abstract void Dispose();

        /// <summary>
        /// Fetches store products that are available for purchase.
        /// </summary>
        /// <param name="productIds">All the product IDs to fetch</param>
        /// <returns>Success if fetched successfully, or error if badly formed request, store not ready, or misc error.</returns>
        public abstract Task<FetchStoreProductsResult> FetchProducts(IEnumerable<string> productIds);

        /// <summary>
        /// Performs a registered purchase of a product from the store.
        /// Payment and Meta data won't be previously verified in this function. A Finish Purchase will need to be called after this.
        /// </summary>
        /// <param name="purchaseRequest">The purchase request to make</param>
        /// <returns>A task that can be awaited on for the result or ErrorInfo of failure reason</returns>
        public Task<Result> Purchase(PurchaseRequest purchaseRequest)
        {
            // This overload passes a null userHash, so implementations of the two-argument
            // overload must accept null there.
            return Purchase(purchaseRequest, null);
        }

        /// <summary>
        /// Performs a registered purchase of a product from the store.
        /// Payment and Meta data won't be previously verified in this function. A Finish Purchase will need to be called after this.
        /// </summary>
        /// <param name="purchaseRequest">The purchase request to make</param>
        /// <param name="userHash">Security hash that can be used to verify who initiated the request.</param>
        /// <returns>A task that can be awaited on for the result or ErrorInfo of failure reason</returns>
        public abstract Task<Result> Purchase(PurchaseRequest purchaseRequest, string userHash);

        /// <summary>
        /// Restores purchased products from the store.
        /// This hook relies on the implementation to gather restored transactions from the store and then call
        /// RestorePurchaseCallback for every restored transaction. This can be used for catching stored
        /// backlog of transacations or such.
        /// </summary>
        [Obsolete("Restore players purchases is deprecated. Do not use.")]
        public abstract void RestorePurchases();

        /// <summary>
        /// Finishes the purchase - usually should be called after FinishPurchase callback with verified data from the backend.
        /// </summary>
        /// <param name="transaction">The proper transaction from the purchase request" /></param>
        public abstract Task<Result> FinishPurchase(Transaction transaction);

        /// <summary>
        /// Gets whether the purchase requests should happen one by one.
        /// </summary>
        /// <returns>True if purchases should happen one by one or false if it should allow multiple purchases.</returns>
        public abstract bool SynchronizePurchaseRequests();

        /// <summary>
        /// Informs store implementations that the game has resumed in case they need to check for anything.
        /// </summary>
        public abstract void OnResume();

        // Unity callbacks
        /// <summary>
        /// Implements unit callback target manually to allow optional use. "OnInitializeCallback"
        /// </summary>
        /// <param name="callbackResult">The parsed Unity data.</param>
        public abstract void OnInitializationCallback(PluginCallbackResult callbackResult);

        /// <summary>
        /// Implements unit callback target manually to allow optional use. "OnFetchStoreProductCallback"
        /// </summary>
        /// <param name="callbackResult">The parsed Unity data.</param>
        public abstract void OnGetProductsCallback(PluginCallbackResult callbackResult);

        /// <summary>
        /// Implements unit callback target manually to allow optional use. "OnPurchaseCallback"
        /// </summary>
        /// <param name="callbackResult">The parsed Unity data.</param>
        public abstract void OnPurchaseCallback(PluginCallbackResult callbackResult);

        /// <summary>
        /// Implements unit callback target manually to allow optional use. "OnRestorePurchaseCallback"
        /// </summary>
        /// <param name="callbackResult">The parsed Unity data.</param>
        public abstract void OnRestorePurchaseCallback(PluginCallbackResult callbackResult);

        /// <summary>
        /// Implements unit callback target manually to allow optional use. "OnFinishPurchaseCallback"
        /// </summary>
        /// <param name="callbackResult">The parsed Unity data.</param>
        public abstract void OnFinishPurchaseCallback(PluginCallbackResult callbackResult);

        /// <summary>
        /// Implements unit callback target manually to allow optional use. "OnNativeLogCallback"
        /// </summary>
        /// <param name="callbackResult">The parsed Unity data.</param>
        public abstract void OnNativeLogCallback(PluginCallbackResult callbackResult);
    }
}
