/*
 * Drives the social boost shop through its UI and checks boosts that friends list on the market.
 * Each purchase goes through two taps: the offer card's buy button, then the buy button of the
 * confirmation dialog it opens. After a purchase the offer goes on an hour-long cooldown, which is
 * read from a reopened shop. Cooldowns end when the server clock is shifted forward. Market boost
 * checks list entries on the server and ask the boost manager which are active for this player.
 */
using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.MarketV2Entity;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SocialBoostTests : EngineTest
	{
		/// <summary>The player opens the social boost shop; gives its offer cards.</summary>
		static SocialBoostBuyCardViewModel[] OpenShop()
		{
			SVUIManager.Instance.OpenCustomDialog<SocialBoostBuyViewModel>().Initialize(null);
			// Two frames let the dialog open and build its cards before they are collected.
			EngineLoop.RunFrames(2);
			return SVUIManager.Instance.GetOpenDialogByType<SocialBoostBuyViewModel>().GetComponentsInChildren<SocialBoostBuyCardViewModel>();
		}

		/// <summary>Taps the offer card's buy button, then the buy button of the confirmation it opens.</summary>
		static void Buy(SocialBoostBuyCardViewModel card)
		{
			UICamera.Notify(card.transform.Find("BuyButton").gameObject, "OnClick", null);
			UICamera.Notify(SVUIManager.Instance.GetOpenDialogByType<SocialBoostBuyConfirmViewModel>().transform.Find("BuyButton").gameObject, "OnClick", null);
			// One frame lets the purchase and the closing of the dialogs settle before callers
			// check currency or open dialogs.
			EngineLoop.RunFrames(1);
		}

		[Fact]
		public void BuyingASocialBoostOfferFromItsCardCoolsDownThatOfferAndNotTheOther()
		{
			Boot();
			SocialBoostBuyCardViewModel[] cards = OpenShop();
			// The first offer costs 100 coins and the second costs 10 gems; gem costs are paid
			// from the "cash" currency, as the later purchase shows.
			Assert.Equal(new[] { 100, 10 }, System.Array.ConvertAll(cards, card => card.costCount));
			Assert.Equal(new[] { false, true }, System.Array.ConvertAll(cards, card => card.costIsGem));
			Assert.True(cards[0].isCoinBottleBadgeOn);
			int coins = InventoryHelper.Currency.GetCount("coins");

			Buy(cards[0]);
			Assert.Equal(coins - 100, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(1, InventoryHelper.Currency.GetCount("SocialBoost_Bottle"));
			Assert.False(SVUIManager.Instance.AnyOpenDialogs());

			cards = OpenShop();
			// A one-hour cooldown, with a few seconds of slack for time that passes during the
			// test.
			Assert.InRange(cards[0].cooldownRemaining, 3595, 3600);
			Assert.False(cards[0].isCoinBottleBadgeOn);
			Assert.Equal(0, cards[1].cooldownRemaining);
			// Exactly 10 cash is added, so paying the 10-gem offer must bring the balance to 0.
			InventoryHelper.Currency.Add("cash", 10, "test");
			Buy(cards[1]);
			Assert.Equal(0, InventoryHelper.Currency.GetCount("cash"));
			// The first offer is still cooling after the second is bought, so the cooldowns are
			// tracked per offer.
			Assert.InRange(OpenShop()[0].cooldownRemaining, 3595, 3600);
		}

		[Fact]
		public void ACoolingOfferCantBeBoughtFromItsCardUntilItsCooldownEnds()
		{
			Boot();
			Buy(OpenShop()[0]);
			SocialBoostBuyCardViewModel card = OpenShop()[0];

			// Tapping a cooling card's buy button, even after 31 frames, opens no confirmation and
			// spends nothing.
			UICamera.Notify(card.transform.Find("BuyButton").gameObject, "OnClick", null);
			EngineLoop.RunFrames(31);
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<SocialBoostBuyConfirmViewModel>());
			// 150 coins is what remains after the first 100-coin purchase, so the tap on the
			// cooling card charged nothing.
			Assert.Equal(150, InventoryHelper.Currency.GetCount("coins"));

			// Moving the server clock forward by the full hour ends the cooldown, and 31 frames
			// let the card see the new time.
			SVGameManager.Instance.Server.TimeOffsetSeconds = 3600;
			EngineLoop.RunFrames(31);
			Buy(card);
			// A second 100-coin purchase takes 150 down to 50 and grants a second bottle.
			Assert.Equal(50, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(2, InventoryHelper.Currency.GetCount("SocialBoost_Bottle"));
		}

		[Fact]
		public void AFriendsMarketBoostIsActiveForThePlayerUntilItEnds()
		{
			Boot();
			var server = SVGameManager.Instance.Server;
			// Listed by friend_1 for this player, with friend_1 as activator, so the boost counts
			// as a friend's boost.
			var listed = server.Market.List("friend_1", SVGameManager.PlayerIDString, "Boost", new Dictionary<string, object> { { "boostId", "SocialBoost_Harvest" }, { "activatorId", "friend_1" } });
			listed.EndTime = server.Now + 3600;
			MarketV2EntityBoost boost = SocialBoostManager.Instance.GetActiveMarketBoostByID("SocialBoost_Harvest");
			// The activator is friend_1 and not the player, so the boost is not the player's own.
			Assert.False(boost.IsMine());
			Assert.InRange(boost.SecondsUntilExpired(), 3595, 3600);
			// Moving the clock to the boost's end time removes it from the active list.
			server.TimeOffsetSeconds = 3600;
			Assert.Empty(SocialBoostManager.Instance.GetActiveMarketBoosts());
		}

		[Fact]
		public void AMarketBoostWithoutAConfigurationOrForAnotherPlayerIsNotActive()
		{
			Boot();
			var server = SVGameManager.Instance.Server;
			// No configuration exists for this boost id, so it should never become active.
			var data = new Dictionary<string, object> { { "boostId", "SocialBoost_Unknown" }, { "activatorId", "friend_1" } };
			server.Market.List("friend_1", SVGameManager.PlayerIDString, "Boost", data).EndTime = server.Now + 3600;
			data = new Dictionary<string, object> { { "boostId", "SocialBoost_Harvest" }, { "activatorId", "friend_1" } };
			// A known boost, but aimed at another player, so it is not active for this one.
			server.Market.List("friend_1", "player_2", "Boost", data).EndTime = server.Now + 3600;

			Assert.Empty(SocialBoostManager.Instance.GetActiveMarketBoosts());
		}
	}
}
