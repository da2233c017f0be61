using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Wellezo.Payments.IAP;
using Wellezo.Payments.IAP.Impl;

namespace Legacy.Wellezo.Dravalin
{
	/// <summary>
	/// The game's purchases: it starts the purchase package with the shipped purchases as its
	/// catalog, buys a purchase through the store, and grants a paid purchase's contents once
	/// before finishing its transaction.
	/// </summary>
	public class GameMECOManager : MonoBehaviour
	{
		public const string ResultSuccess = "success";
		public const string ResultCancelled = "cancelled";
		public const string ResultFailed = "failed";

		public static GameMECOManager Singleton { get; private set; }

		/// <summary>Raised when a paid purchase was granted: its item code and the purchase.</summary>
		public static event Action<string, ProtoInAppPurchase> PurchaseSuccessful;

		/// <summary>
		/// Raised with the outcome of each purchase: "success", "cancelled" or "failed", the product
		/// id, the store's transaction (null when the store was not reached) and the purchase's id
		/// or why it failed.
		/// </summary>
		public static event Action<string, string, Transaction, string> OnPurchaseIAPProductCallback;

		private InAppPurchaserBase _purchaser;

		private void Awake()
		{
			Singleton = this;
		}

		private void OnDestroy()
		{
			if (Singleton == this)
			{
				Singleton = null;
			}
			if (InAppPurchasePackage.Instance != null)
			{
				InAppPurchasePackage.Instance.Dispose();
			}
		}

		/// <summary>Starts the purchase package over the shipped purchases and fetches their products from the store.</summary>
		public void Initialize()
		{
			List<CatalogProduct> catalog = SVProtoDatabase.GetDataByType<ProtoInAppPurchase>(true).Values
				.Where(iap => !string.IsNullOrEmpty(iap.itemCode))
				.Select(iap => iap.itemCode).Distinct()
				.Select(code => CatalogProduct.FromDictionary(new Dictionary<string, object> { { "product_code", code }, { "product_id", code } }))
				.ToList();
			_purchaser = InAppPurchasePackage.Initialize(new InAppPurchaseSettings(catalog)).InAppPurchaser;
			_purchaser.PurchaseCompleted += OnPurchaseCompleted;
			_purchaser.PurchaseCancelled += (sender, args) => Report(ResultCancelled, args.Transaction.ProductId, args.Transaction, "not paid");
			_purchaser.PurchaseFailed += (sender, args) => Report(ResultFailed, args.Transaction.ProductId, args.Transaction, "the store refused it");
			_purchaser.FetchProducts();
		}

		/// <summary>Asks the store to sell the purchase; the source and position are sent along with the request.</summary>
		public void PurchaseItem(ProtoInAppPurchase iap, int position, string source)
		{
			PurchasableItem item;
			if (_purchaser == null || !_purchaser.PurchasableItemsByProductCode.TryGetValue(iap.itemCode, out item))
			{
				Report(ResultFailed, iap.itemCode, null, "not in the store");
				return;
			}
			var metadata = new Dictionary<string, object> { { "iap", iap.id }, { "position", position }, { "source", source } };
			_purchaser.Purchase(item, metadata);
		}

		private void OnPurchaseCompleted(object sender, TransactionEventArgs args)
		{
			Transaction transaction = args.Transaction;
			object iapId = null;
			if (transaction.PurchaseRequest != null && transaction.PurchaseRequest.Metadata != null)
			{
				transaction.PurchaseRequest.Metadata.TryGetValue("iap", out iapId);
			}
			ProtoInAppPurchase iap = SVProtoDatabase.GetDataByTypeAndId<ProtoInAppPurchase>(iapId as string);
			if (iap == null || !PlayerPurchaseTracker.Instance.RecordTransaction(transaction.TransactionId))
			{
				Report(ResultFailed, transaction.ProductId, transaction, iap == null ? "no purchase for the transaction" : "the transaction was granted before");
				return;
			}
			if (iap.currencyAmounts != null)
			{
				foreach (KeyValuePair<string, int> content in iap.currencyAmounts)
				{
					InventoryHelper.Currency.Add(content.Key, content.Value, "iap_purchase", true, iap.id, true);
				}
			}
			SVGameManager.RequestSaveUserBlob();
			_purchaser.FinishTransaction(transaction);
			PurchaseSuccessful?.Invoke(iap.itemCode, iap);
			Report(ResultSuccess, transaction.ProductId, transaction, iap.id);
		}

		private static void Report(string result, string productId, Transaction transaction, string moreInfo)
		{
			OnPurchaseIAPProductCallback?.Invoke(result, productId, transaction, moreInfo);
		}
	}
}
