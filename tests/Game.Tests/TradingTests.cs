/*
 * Tests player trading against the game server's auction, whose HTTP calls take real time, so the
 * helpers pump frames with short sleeps until a condition holds. Each test first waits for
 * sign-in. It then posts, sells, collects and cancels offers and checks the inventory at each
 * step, and finally checks that the buy view remembers the tab last chosen.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Legacy.Wellezo.Dravalin;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TradingTests : EngineTest
	{
		/// <summary>Runs frames until the condition holds, giving the auction service's HTTP calls real time.</summary>
		static void RunFramesUntil(Func<bool> condition)
		{
			var clock = Stopwatch.StartNew();
			// Stops on success or after 20 seconds. The final assert fails the test if time ran
			// out.
			while (!condition() && clock.Elapsed < TimeSpan.FromSeconds(20))
			{
				Thread.Sleep(5);
				EngineLoop.Frame();
			}
			Assert.True(condition());
		}

		/// <summary>Waits for this start's sign-in: the session the client keeps is the one the server gave.</summary>
		static void SignedIn(SVGameManager game)
		{
			// True once the server has issued a token for this player and the client's current
			// session carries that same token.
			RunFramesUntil(() => game.Server.SessionTokens.TryGetValue(SVGameManager.PlayerIDString, out string token)
				&& DapiClientV2.Singleton.CurrentSessionObject != null && DapiClientV2.Singleton.CurrentSessionObject.SessionToken == token);
		}

		/// <summary>The trading buy view as it ships, with its tabs.</summary>
		static TradingTabMain BuyViewTabs()
		{
			var view = UnityEngine.Object.Instantiate(SVAssetManager.Load<GameObject>("UI-Prefabs/TradingTabMain")).GetComponent<TradingTabMain>();
			EngineLoop.RunFrames(1);
			return view;
		}

		[Fact]
		public void Trading()
		{
			SVGameManager game = Boot();
			SignedIn(game);
			TradingManager trading = TradingManager.Instance;
			InventoryHelper.Currency.Add("wheat", 10, "harvest");
			int wheat = InventoryHelper.Currency.GetCount("wheat");

			TradingOffer offer = trading.PostOffer("wheat", 4, 30);
			// Posting takes the 4 wheat at once, before the auction has confirmed the offer.
			Assert.Equal(wheat - 4, InventoryHelper.Currency.GetCount("wheat"));
			RunFramesUntil(() => trading.MyOffers.Contains(offer));
			// Another player id buys the offer on the server with a null result, and the refresh
			// that follows shows the offer as sold.
			Assert.Null(game.Server.Auction.Buy("2000000000001", offer.id));
			bool refreshed = false;
			trading.RefreshMyOffers(() => refreshed = true);
			RunFramesUntil(() => refreshed);
			Assert.True(offer.IsSold);
			int coins = InventoryHelper.Currency.GetCount("coins");
			// Collecting the sold offer pays its price of 30 coins and leaves the auction record
			// Rewarded.
			Assert.True(trading.CollectOffer(offer));
			RunFramesUntil(() => InventoryHelper.Currency.GetCount("coins") == coins + 30);
			Assert.Equal(GameServerStandIn.Auction.Rewarded, game.Server.Auction.Offer(offer.id)["state"]);

			TradingOffer unsold = trading.PostOffer("wheat", 2, 10);
			RunFramesUntil(() => trading.MyOffers.Contains(unsold));
			// Cancelling gives back the 2 wheat, returning the count to wheat - 4, and marks the
			// record Deleted.
			Assert.True(trading.CancelOffer(unsold));
			RunFramesUntil(() => InventoryHelper.Currency.GetCount("wheat") == wheat - 4);
			Assert.Equal(GameServerStandIn.Auction.Deleted, game.Server.Auction.Offer(unsold.id)["state"]);

			TradingTabMain view = BuyViewTabs();
			Assert.True(view.GlobalTab.IsActive);
			// The tab chosen in one view is the tab the next instance opens on.
			UICamera.Notify(view.transform.Find("FriendsTab").gameObject, "OnClick", null);
			UnityEngine.Object.Destroy(view.gameObject);
			view = BuyViewTabs();
			Assert.True(view.FriendsTab.IsActive);
			Assert.False(view.GlobalTab.IsActive);
		}

		[Fact]
		public void AnOfferTheAuctionRefusesGivesItsItemsBackAndAnUnsoldOfferCannotBeCollected()
		{
			SVGameManager game = Boot();
			SignedIn(game);
			InventoryHelper.Currency.Add("wheat", 10, "harvest");
			int wheat = InventoryHelper.Currency.GetCount("wheat");
			// Asking to sell more wheat than the player owns posts nothing.
			Assert.Null(TradingManager.Instance.PostOffer("wheat", wheat + 1, 5));

			TradingOffer offer = TradingManager.Instance.PostOffer("wheat", 3, 5);
			RunFramesUntil(() => TradingManager.Instance.MyOffers.Contains(offer));
			// An offer that has not sold cannot be collected.
			Assert.False(TradingManager.Instance.CollectOffer(offer));

			// With the server's token replaced, the next post is refused. The 4 wheat are taken at
			// once (wheat - 7 with the 3 already on offer) and given back after the failure
			// notification (wheat - 3).
			game.Server.SessionTokens[SVGameManager.PlayerIDString] = "expired";
			bool failed = false;
			TradingNotifications.CreateFailureNotification += refused => failed = true;
			TradingManager.Instance.PostOffer("wheat", 4, 5);
			Assert.Equal(wheat - 7, InventoryHelper.Currency.GetCount("wheat"));
			RunFramesUntil(() => failed);
			Assert.Equal(wheat - 3, InventoryHelper.Currency.GetCount("wheat"));
		}
	}
}
