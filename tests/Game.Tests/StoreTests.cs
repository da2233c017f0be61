/*
 * Drives the in-app purchase flow through InAppPurchasePackage's store and checks products and
 * prices, purchases that stay cancelled until ApprovePurchases is set, and grants counted by
 * PlayerPurchaseTracker across restarts. It also checks that a replayed transaction is flagged as
 * cheating, and it covers the starter pack card, its cooldown and the flash sale HUD. Outcomes are
 * read from GameMECOManager's static purchase callback as the last entry of a list. Restart and
 * ComeBackLater quit and reset the engine loop before booting again, so only saved state carries
 * over.
 */
using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin;
using Legacy.Wellezo.Dravalin.ZMiniJSON;
using UnityEngine;
using Wellezo.Payments.IAP;
using Wellezo.Payments.IAP.Impl;
using Xunit;

namespace Game.Tests
{
	public class StoreTests : EngineTest
	{
		/// <summary>
		/// Fetches a purchase definition from SVProtoDatabase by its id, such as "coins_small".
		/// </summary>
		static ProtoInAppPurchase Iap(string id)
		{
			return SVProtoDatabase.GetDataByTypeAndId<ProtoInAppPurchase>(id);
		}

		/// <summary>
		/// Records each purchase outcome as "result productId", for example "success coins_small".
		/// </summary>
		static List<string> ListenForResults()
		{
			var results = new List<string>();
			GameMECOManager.OnPurchaseIAPProductCallback += (result, productId, transaction, moreInfo) => results.Add(result + " " + productId);
			return results;
		}

		/// <summary>
		/// Stops and resets the engine loop, then boots again, so only what the game saved
		/// survives. Used to check that the transaction count persists.
		/// </summary>
		static void Restart()
		{
			EngineLoop.Quit();
			EngineLoop.Reset();
			Boot();
		}

		[Fact]
		public void TheStoresProductsLoadWithTheirPricesFromTheStart()
		{
			Boot();

			Assert.True(InAppPurchaseInitializer.Initialized);
			InAppPurchaserBase purchaser = InAppPurchasePackage.Instance.InAppPurchaser;
			Assert.Equal(6, purchaser.PurchasableItems.Count);
			Assert.Equal("$4.99", purchaser.PurchasableItemsByProductCode["starterpack_01"].DisplayPrice);
			Assert.Equal("$9.99", purchaser.PurchasableItemsByProductId["flashsale_coins"].DisplayPrice);
		}

		[Fact]
		public void APurchaseIsGrantedOnlyWhenPaidAndCountedAcrossARestart()
		{
			Boot();
			List<string> results = ListenForResults();
			var granted = new List<string>();
			GameMECOManager.PurchaseSuccessful += (itemCode, iap) => granted.Add(itemCode);
			int coins = InventoryHelper.Currency.GetCount("coins");

			// Without ApprovePurchases the store answers with "cancelled", and neither the coins
			// nor the transaction count change.
			GameMECOManager.Singleton.PurchaseItem(Iap("coins_small"), 0, "store");
			Assert.Equal(new[] { "cancelled coins_small" }, results);
			Assert.Equal(coins, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(0, PlayerPurchaseTracker.Instance.getTotalTransactions());

			// Once approved, coins_small grants 300 coins, fires PurchaseSuccessful with the item
			// code and finishes exactly one app store transaction.
			InAppPurchasePackage.Instance.Store.AppStore.ApprovePurchases = true;
			GameMECOManager.Singleton.PurchaseItem(Iap("coins_small"), 0, "store");
			Assert.Equal("success coins_small", results.Last());
			Assert.Equal(new[] { "coins_small" }, granted);
			Assert.Equal(coins + 300, InventoryHelper.Currency.GetCount("coins"));
			Assert.Single(InAppPurchasePackage.Instance.Store.AppStore.Finished);
			Assert.Equal(1, PlayerPurchaseTracker.Instance.getTotalTransactions());

			// After the restart, the count of 1 and a non-zero last timestamp are read back from
			// saved data. ApprovePurchases must be set again, because the next purchase is
			// cancelled without it.
			Restart();
			Assert.Equal(1, PlayerPurchaseTracker.Instance.getTotalTransactions());
			Assert.NotEqual(0, PlayerPurchaseTracker.Instance.getLastTransactionTimestamp());
			GameMECOManager.Singleton.PurchaseItem(Iap("coins_small"), 0, "store");
			Assert.Equal("cancelled coins_small", results.Last());
			InAppPurchasePackage.Instance.Store.AppStore.ApprovePurchases = true;
			GameMECOManager.Singleton.PurchaseItem(Iap("coins_small"), 0, "store");
			Assert.Equal("success coins_small", results.Last());
			// Two paid purchases give 300 + 300 = coins + 600 and a total of 2, which is not
			// treated as cheating.
			Assert.Equal(coins + 600, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(2, PlayerPurchaseTracker.Instance.getTotalTransactions());
			Assert.False(PlayerPurchaseTracker.IsMarkedAsCheater());
		}

		[Fact]
		public void ATransactionAnsweredAgainIsNotGrantedTwiceAndMarksACheater()
		{
			Boot();
			List<string> results = ListenForResults();
			PlatformStore store = InAppPurchasePackage.Instance.Store;
			store.AppStore.ApprovePurchases = true;
			Dictionary<string, object> answer = null;
			// Keeps only the first transaction the store reports, so that the answer can be fed
			// back later as a replay of that same purchase.
			store.TransactionUpdated += t => answer = answer ?? new Dictionary<string, object> { { "transaction_id", t.TransactionId }, { "product_id", t.ProductId }, { "state", "purchased" } };
			GameMECOManager.Singleton.PurchaseItem(Iap("coins_small"), 0, "store");
			int coins = InventoryHelper.Currency.GetCount("coins");

			// Sending the already-granted transaction back through the purchase callback reports
			// "failed", grants no more coins, keeps the count at 1 and marks the player as a
			// cheater.
			store.OnPurchaseCallback(new PluginCallbackResult(answer));

			Assert.Equal("failed coins_small", results.Last());
			Assert.Equal(coins, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(1, PlayerPurchaseTracker.Instance.getTotalTransactions());
			Assert.True(PlayerPurchaseTracker.IsMarkedAsCheater());
		}

		[Fact]
		public void APurchaseTheStoreDoesNotListFails()
		{
			Boot();
			List<string> results = ListenForResults();
			// Built in code with an item code the store's product list lacks. It fails with no
			// approval setting involved.
			var unlisted = new ProtoInAppPurchase { itemCode = "gems_huge" };

			GameMECOManager.Singleton.PurchaseItem(unlisted, 0, "store");

			Assert.Equal(new[] { "failed gems_huge" }, results);
		}

		/// <summary>The player taps the HUD's starter pack button, which opens the pack's card.</summary>
		static BuyPageCardMOTD OpenStarterPackCard()
		{
			UICamera.Notify(HUD.getHUDElementByName("StarterPack"), "OnClick", null);
			EngineLoop.RunFrames(1);
			return SVUIManager.Instance.GetOpenDialogByType<BuyPageCardMOTD>();
		}

		[Fact]
		public void TheStarterPacksCardBuysItsPackOnlyWhenPaidAndGrantsItOnce()
		{
			Boot();
			BuyPageCardMOTD card = OpenStarterPackCard();
			Assert.Equal("starterpack_01", card.card.Data.id);
			Assert.NotNull(card.GetComponentInChildren<StarterPackTimeBadgeViewModel>());
			int coins = InventoryHelper.Currency.GetCount("coins");
			GameObject buy = card.transform.Find("BuyButton").gameObject;

			// The first tap is unpaid and grants nothing. After approval, two quick taps grant the
			// pack only once: 2000 coins and 10 cash. The card closes and no current starter pack
			// is left.
			UICamera.Notify(buy, "OnClick", null);
			Assert.Equal(coins, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(0, InventoryHelper.Currency.GetCount("cash"));

			InAppPurchasePackage.Instance.Store.AppStore.ApprovePurchases = true;
			UICamera.Notify(buy, "OnClick", null);
			UICamera.Notify(buy, "OnClick", null);
			EngineLoop.RunFrames(1);
			Assert.Equal(coins + 2000, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(10, InventoryHelper.Currency.GetCount("cash"));
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<BuyPageCardMOTD>());
			Assert.Null(IAPDynamicStarterPack.Instance.GetCurrentStarterPack());
		}

		/// <summary>Moves the starter pack's saved clock back, as if the player came back that much later.</summary>
		static void ComeBackLater(long seconds)
		{
			EngineLoop.Quit();
			EngineLoop.Reset();
			// The save is read, edited and written back while the engine loop is stopped, so the
			// next Boot loads the lowered "es" value.
			var save = new SVBlobIO(SVGameManager.UserBlobFileName, true);
			save.ReadContentsFromLocalStorageImmediate(true);
			var blob = (Dictionary<string, object>)Json.Deserialize(save.Contents);
			var pack = (Dictionary<string, object>)((Dictionary<string, object>)blob["components"])["IAPDynamicStarterPack"];
			pack["es"] = System.Convert.ToInt64(pack["es"]) - seconds;
			save.Contents = Json.Serialize(blob);
			save.CompressedContents = null;
			save.WriteContentsToLocalStorageImmediate();
			Boot();
		}

		[Fact]
		public void TheStarterPackEscalatesAfterItsCooldownAcrossARestartAndAPayerGetsNone()
		{
			Boot();
			ProtoInAppPurchase first = IAPDynamicStarterPack.Instance.GetCurrentStarterPack();
			Assert.Equal("starterpack_01", first.id);
			OpenStarterPackCard();
			// Opening the card does not move the pack on. Only the 24 hour jump (86400 seconds)
			// across a restart moves it to starterpack_02.
			Assert.Equal("starterpack_01", IAPDynamicStarterPack.Instance.GetCurrentStarterPack().id);

			ComeBackLater(24 * 3600);
			Assert.Equal("starterpack_02", IAPDynamicStarterPack.Instance.GetCurrentStarterPack().id);
			StarterPackMotdRepopButton repop = HUD.getHUDElementByName("StarterPack").GetComponent<StarterPackMotdRepopButton>();
			StarterPackTimeBadgeViewModel badge = OpenStarterPackCard().GetComponentInChildren<StarterPackTimeBadgeViewModel>();
			// Two frames let the HUD repop button and the card's time badge become active.
			EngineLoop.RunFrames(2);
			Assert.True(repop.isActive);
			Assert.True(badge.isActive);

			InAppPurchasePackage.Instance.Store.AppStore.ApprovePurchases = true;
			// Any paid purchase, here coins_small rather than the pack itself, leaves the player
			// with no current starter pack.
			GameMECOManager.Singleton.PurchaseItem(Iap("coins_small"), 0, "store");
			Assert.Null(IAPDynamicStarterPack.Instance.GetCurrentStarterPack());
		}

		[Fact]
		public void TheFlashSaleHudShowsTheSaleDiscountAndTheFreeGiftSpriteItsIcon()
		{
			Boot();
			// With the Preset flash sale type the HUD shows a 50 percent discount, and the free
			// gift sprite picks icon_egg as soon as it is added.
			Assert.Equal(FlashSaleType.Preset, IAPManager.GetFlashSaleType());
			Assert.Equal(50, HUD.getHUDElementByName("FlashSale").GetComponent<FlashSaleHudViewModel>().DiscountPercent);
			Assert.Equal("icon_egg", new GameObject("FreeGift").AddComponent<FreeGiftWithPurchaseSprite>().spriteName);
		}
	}
}
