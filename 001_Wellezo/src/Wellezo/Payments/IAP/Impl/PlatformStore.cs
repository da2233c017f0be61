/*
 * Maps the plug-in's synchronous calls on AppStore onto StoreBase. Purchase stores each request
 * under the transaction id the plug-in returns and then passes the answer to OnPurchaseCallback.
 * That callback builds the Transaction, attaches its request and raises TransactionUpdated, all
 * before Purchase returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AppStoreStandIn;
using Wellezo.Core.Util;

namespace Wellezo.Payments.IAP.Impl
{
	/// <summary>
	/// The store of the device's platform, reached through its plug-in (here the app store stand-in):
	/// it lists the products, takes purchases and hands each answered transaction to TransactionUpdated.
	/// </summary>
	public class PlatformStore : StoreBase
	{
		/// <summary>
		/// Purchase requests by transaction id; Purchase fills it and OnPurchaseCallback reads it
		/// to attach each request to its transaction.
		/// </summary>
		private readonly Dictionary<string, PurchaseRequest> _requests = new Dictionary<string, PurchaseRequest>();

		public PlatformStore(AppStore appStore)
		{
			AppStore = appStore;
		}

		public AppStore AppStore { get; private set; }

		/// <summary>Raised for each transaction the store answered.</summary>
		public event Action<Transaction> TransactionUpdated;

		public override Task<Result> Initialize()
		{
			return Task.FromResult(new Result());
		}

		public override bool PostInitialize()
		{
			return true;
		}

		public override void Dispose()
		{
			// Drops every subscriber, so an answer after disposal reaches no purchaser.
			TransactionUpdated = null;
		}

		public override Task<FetchStoreProductsResult> FetchProducts(IEnumerable<string> productIds)
		{
			// The products the plug-in returns, each given an empty description.
			List<StoreProduct> found = AppStore.GetProducts(productIds).Select(p => (StoreProduct)new StoreProduct(p.Id, p.Title, string.Empty, p.DisplayPrice, p.Currency, p.Price)).ToList();
			// Each requested id that the plug-in did not return becomes a product with no name or
			// price, which StoreProduct.IsValid rejects. For example, ids a and b with only a
			// returned give a in found and b in invalid.
			List<StoreProduct> invalid = productIds.Where(id => !found.Any(p => p.ProductId == id)).Select(id => new StoreProduct(id, null, null, null)).ToList();
			return Task.FromResult(new FetchStoreProductsResult(found.AsReadOnly(), invalid.AsReadOnly()));
		}

		public override Task<Result> Purchase(PurchaseRequest purchaseRequest, string userHash)
		{
			var answer = new PluginCallbackResult(AppStore.Purchase(purchaseRequest.ProductId));
			// Stored before the callback runs so that OnPurchaseCallback finds the request; a
			// repeated transaction id replaces the older entry.
			_requests[answer.GetString("transaction_id")] = purchaseRequest;
			OnPurchaseCallback(answer);
			return Task.FromResult(new Result());
		}

		[Obsolete("Restore players purchases is deprecated. Do not use.")]
		public override void RestorePurchases()
		{
		}

		public override Task<Result> FinishPurchase(Transaction transaction)
		{
			// When Finish returns false, the result carries an error that names the transaction.
			return Task.FromResult(AppStore.Finish(transaction.TransactionId) ? new Result() : new Result(new ErrorInfo("Transaction " + transaction.TransactionId + " is not open")));
		}

		public override bool SynchronizePurchaseRequests()
		{
			return true;
		}

		public override void OnResume()
		{
		}

		// The stand-in answers initialization, products, restoring and finishing in the calls
		// themselves, so only the purchase answer comes back through a callback.
		public override void OnInitializationCallback(PluginCallbackResult callbackResult)
		{
		}

		public override void OnGetProductsCallback(PluginCallbackResult callbackResult)
		{
		}

		public override void OnPurchaseCallback(PluginCallbackResult callbackResult)
		{
			string answered = callbackResult.GetString("state");
			string id = callbackResult.GetString("transaction_id");
			// The state string maps "purchased" to Purchased and "cancelled" to Cancelled; any
			// other value maps to Failed.
			var transaction = new Transaction(id, callbackResult.GetString("product_id"), answered == "purchased" ? TransactionState.Purchased : answered == "cancelled" ? TransactionState.Cancelled : TransactionState.Failed);
			PurchaseRequest request;
			// An id with no stored request leaves PurchaseRequest null.
			_requests.TryGetValue(id, out request);
			transaction.PurchaseRequest = request;
			TransactionUpdated?.Invoke(transaction);
		}

		public override void OnRestorePurchaseCallback(PluginCallbackResult callbackResult)
		{
		}

		public override void OnFinishPurchaseCallback(PluginCallbackResult callbackResult)
		{
		}

		public override void OnNativeLogCallback(PluginCallbackResult callbackResult)
		{
		}
	}
}
