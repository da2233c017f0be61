/*
 * Defines an abstract in-app purchase contract. Subclasses supply the catalog lookups, session id,
 * product fetching, transaction history, transaction finishing and the core
 * Purchase(PurchaseRequest), and they raise the purchase outcome events. The convenience Purchase
 * overloads here build a PurchaseRequest and pass it to that abstract overload, attaching the
 * catalog item when it is known. CatalogUpdated is the only event this base class raises.
 */
namespace Wellezo.Payments.IAP
{
	public abstract class InAppPurchaserBase : System.IDisposable
	{
		/// <summary>
		/// A virtual field-like event, so the base class stores its delegate and
		/// RaiseCatalogUpdated can read it, unlike the abstract events left to subclasses.
		/// </summary>
		public virtual event System.EventHandler<CatalogEventArgs> CatalogUpdated;
		public abstract event System.EventHandler<TransactionEventArgs> PurchaseWarningOccurred;
		public abstract event System.EventHandler<TransactionEventArgs> PurchaseCompleted;
		public abstract event System.EventHandler<TransactionEventArgs> PurchaseFailed;
		public abstract event System.EventHandler<TransactionEventArgs> PurchaseCancelled;
		public abstract event System.EventHandler<TransactionEventArgs> PurchasePending;
		public abstract event System.EventHandler<PurchaseRestoredEventArgs> PurchaseRestored;
		public abstract event System.EventHandler<TransactionEventArgs> PurchasePendingApprovalOccurred;
		
		public abstract System.Collections.ObjectModel.ReadOnlyCollection<PurchasableItem> PurchasableItems { get; protected set; }
		[System.ObsoleteAttribute("PurchasableItemsById is deprecated in favour of PurchasableItemsByProductCode")]
		public abstract System.Collections.ObjectModel.ReadOnlyDictionary<string, PurchasableItem> PurchasableItemsById { get; }
		public abstract System.Collections.ObjectModel.ReadOnlyDictionary<string, PurchasableItem> PurchasableItemsByProductCode { get; protected set; }
		public abstract System.Collections.ObjectModel.ReadOnlyDictionary<string, PurchasableItem> PurchasableItemsByProductId { get; protected set; }
		public abstract string SessionId { get; protected set; }
		public virtual System.DateTime CatalogTimestamp { get; protected set; }
		
		public abstract void Dispose();


		public abstract void OnResume();
		
		public abstract System.Threading.Tasks.Task<FetchProductsResult> FetchProducts();
		
		public virtual System.Threading.Tasks.Task Purchase(PurchasableItem purchasableItem, System.Collections.Generic.Dictionary<string, object> metadata) {
			// Reads ProductId before anything else, so a null purchasableItem throws a
			// NullReferenceException here.
			var purchaseRequest = new PurchaseRequest(purchasableItem.ProductId, metadata);
			purchaseRequest.PurchasableItem = purchasableItem;
			return this.Purchase(purchaseRequest);
		}
		
		public abstract System.Threading.Tasks.Task Purchase(PurchasableItem purchasableItem);
		
		public virtual System.Threading.Tasks.Task Purchase(string productId) {
			return this.Purchase (productId, null);
		}

		public virtual System.Threading.Tasks.Task Purchase(string productId, System.Collections.Generic.Dictionary<string, object> metadata) {
			var purchaseRequest = new PurchaseRequest(productId, metadata);
			PurchasableItem purchasableItem = null;
			// An unknown product id is not rejected: the request still goes through, just with no
			// PurchasableItem attached.
			if (this.PurchasableItemsByProductId.TryGetValue(productId, out purchasableItem)) { purchaseRequest.PurchasableItem = purchasableItem; }
			return this.Purchase(purchaseRequest);
		}
		
		public abstract System.Threading.Tasks.Task Purchase(PurchaseRequest purchaseRequest);
		
		public abstract System.Threading.Tasks.Task<FetchTransactionHistoryResult> FetchTransactionHistory(TransactionHistoryRequest transactionHistoryRequest);
		
		[System.ObsoleteAttribute("Restore players purchases is deprecated. Do not use.")]
		public abstract void RestorePurchases();
		
		public abstract void FinishTransaction(Transaction transaction);

		protected void RaiseCatalogUpdated(CatalogEventArgs args) {
			// Copying the delegate to a local first keeps a listener that unsubscribes between the
			// null check and the call from causing a NullReferenceException.
			var handler = this.CatalogUpdated;
			if (handler != null) {
				// A throwing listener is logged and swallowed, so the caller is unaffected, but
				// listeners later in the invocation list are skipped for this call.
				try { handler(this, args); }
				catch (System.Exception e) { Wellezo.Core.ZLogger.Log<InAppPurchaserBase>.Error(e, "Exception in catalog updated event listener."); }
			}
		}

	}
}
