/*
 * Keeps the purchasable items, built by joining the catalog to the store's product list, and
 * routes purchases to the store. The constructor leaves the items empty, so they stay empty until
 * FetchProducts succeeds. Every transaction the store raises through TransactionUpdated is
 * appended to an in-memory history and turned into one purchase event. FetchTransactionHistory
 * returns that history, and FinishTransaction hands a transaction back to the store to close it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Wellezo.Payments.IAP.Impl
{
	/// <summary>
	/// The purchaser over one store: it joins the game's catalog to the store's products (with
	/// retries), sends purchase requests to the store and raises the outcome of each transaction
	/// the store answers, which the game finishes once it has granted the purchase.
	/// </summary>
	public class InAppPurchaser : InAppPurchaserBase
	{
		private readonly PlatformStore _store;
		/// <summary>
		/// The catalog without the products whose IsValid is false, fixed at construction;
		/// FetchProducts walks it in this order.
		/// </summary>
		private readonly List<CatalogProduct> _catalog;
		/// <summary>
		/// Every transaction this purchaser was told of, in arrival order; nothing is ever removed,
		/// and FetchTransactionHistory returns a read-only view of it.
		/// </summary>
		private readonly List<Transaction> _history = new List<Transaction>();

		public InAppPurchaser(PlatformStore store, IEnumerable<CatalogProduct> catalog)
		{
			_store = store;
			_catalog = catalog.Where(p => p.IsValid()).ToList();
			// Subscribed here so the answer to any later purchase reaches OnTransactionUpdated;
			// Dispose removes this handler.
			_store.TransactionUpdated += OnTransactionUpdated;
			// The "N" format gives 32 hex digits with no hyphens, and each purchaser gets a new
			// one.
			SessionId = Guid.NewGuid().ToString("N");
			// Empty items and maps, so the three properties are not null before the first
			// successful fetch.
			SetItems(new List<PurchasableItem>());
		}

		public override event EventHandler<TransactionEventArgs> PurchaseWarningOccurred;
		public override event EventHandler<TransactionEventArgs> PurchaseCompleted;
		public override event EventHandler<TransactionEventArgs> PurchaseFailed;
		public override event EventHandler<TransactionEventArgs> PurchaseCancelled;
		public override event EventHandler<TransactionEventArgs> PurchasePending;
		public override event EventHandler<PurchaseRestoredEventArgs> PurchaseRestored;
		public override event EventHandler<TransactionEventArgs> PurchasePendingApprovalOccurred;

		public override ReadOnlyCollection<PurchasableItem> PurchasableItems { get; protected set; }

		/// <summary>The items by the catalog's product code.</summary>
		[Obsolete("PurchasableItemsById is deprecated in favour of PurchasableItemsByProductCode")]
		public override ReadOnlyDictionary<string, PurchasableItem> PurchasableItemsById { get { return PurchasableItemsByProductCode; } }

		public override ReadOnlyDictionary<string, PurchasableItem> PurchasableItemsByProductCode { get; protected set; }

		public override ReadOnlyDictionary<string, PurchasableItem> PurchasableItemsByProductId { get; protected set; }

		public override string SessionId { get; protected set; }

		/// <summary>
		/// Replaces the list and both maps in one call so that they describe the same items;
		/// ToDictionary throws ArgumentException if two items share a product code or share a
		/// product id.
		/// </summary>
		private void SetItems(List<PurchasableItem> items)
		{
			PurchasableItems = items.AsReadOnly();
			PurchasableItemsByProductCode = new ReadOnlyDictionary<string, PurchasableItem>(items.ToDictionary(i => i.ProductCode));
			PurchasableItemsByProductId = new ReadOnlyDictionary<string, PurchasableItem>(items.ToDictionary(i => i.ProductId));
		}

		public override void Dispose()
		{
			// Unsubscribes before disposing the store, so the store's event no longer holds this
			// purchaser.
			_store.TransactionUpdated -= OnTransactionUpdated;
			_store.Dispose();
		}

		public override void OnResume()
		{
			_store.OnResume();
		}

		/// <summary>
		/// Fetches the catalog's products from the store, retrying up to three times; the items are
		/// the catalog products the store lists, and CatalogUpdated is raised.
		/// </summary>
		public override Task<FetchProductsResult> FetchProducts()
		{
			// Distinct sends each store id once, even when several catalog products share it.
			List<string> productIds = _catalog.Select(p => p.ProductId).Distinct().ToList();
			var retry = new RetryHelper<FetchStoreProductsResult>(() => _store.FetchProducts(productIds), 3, TimeSpan.FromSeconds(1), 2, TimeSpan.FromSeconds(5));
			// ExecuteSynchronously asks for the continuation to run on the thread that completes
			// the retry, so SetItems and CatalogUpdated happen there.
			return retry.RunTask().ContinueWith(task =>
			{
				// A faulted task has no Result to read, since task.Result would throw, so the
				// store's error is passed as null in that case.
				if (task.IsFaulted || !task.Result.IsSuccessful)
				{
					return new FetchProductsResult(FetchProductsError.FetchStoreProductsFailed, "The store's products could not be fetched", task.IsFaulted ? null : task.Result.ErrorInfo);
				}
				var items = new List<PurchasableItem>();
				// Walks the catalog, not the store's list, so the items keep catalog order and
				// only products with a valid store entry are kept. For example, a catalog of A, B
				// and C where the store lists valid A and C gives items A and C.
				foreach (CatalogProduct product in _catalog)
				{
					StoreProduct storeProduct = task.Result.StoreProducts.FirstOrDefault(p => p.ProductId == product.ProductId && p.IsValid());
					if (storeProduct != null)
					{
						items.Add(new PurchasableItem(product, storeProduct));
					}
				}
				// The items are replaced before the timestamp and the event, so CatalogUpdated
				// handlers already read the new items.
				SetItems(items);
				CatalogTimestamp = DateTime.UtcNow;
				RaiseCatalogUpdated(new CatalogEventArgs());
				return new FetchProductsResult();
			}, TaskContinuationOptions.ExecuteSynchronously);
		}

		public override Task Purchase(PurchasableItem purchasableItem)
		{
			// Builds a request with no metadata and attaches the item, so the transaction the
			// store answers with carries the item back through its PurchaseRequest.
			return Purchase(new PurchaseRequest(purchasableItem.ProductId, null) { PurchasableItem = purchasableItem });
		}

		public override Task Purchase(PurchaseRequest purchaseRequest)
		{
			return _store.Purchase(purchaseRequest);
		}

		public override Task<FetchTransactionHistoryResult> FetchTransactionHistory(TransactionHistoryRequest transactionHistoryRequest)
		{
			// Answers at once from the in-memory history; the request's contents are not read.
			return Task.FromResult(new FetchTransactionHistoryResult(_history.AsReadOnly()));
		}

		[Obsolete("Restore players purchases is deprecated. Do not use.")]
		public override void RestorePurchases()
		{
			_store.RestorePurchases();
		}

		public override void FinishTransaction(Transaction transaction)
		{
			_store.FinishPurchase(transaction);
		}

		private void OnTransactionUpdated(Transaction transaction)
		{
			// Recorded before any handler runs, so a handler that fetches the history already sees
			// this transaction.
			_history.Add(transaction);
			// Purchased raises PurchaseCompleted, Cancelled raises PurchaseCancelled, and any
			// other state raises PurchaseFailed; when there is no subscriber, nothing is raised.
			// With PlatformStore this runs inside the Purchase call.
			EventHandler<TransactionEventArgs> handler = transaction.State == TransactionState.Purchased ? PurchaseCompleted
				: transaction.State == TransactionState.Cancelled ? PurchaseCancelled : PurchaseFailed;
			handler?.Invoke(this, new TransactionEventArgs(transaction));
		}
	}
}
