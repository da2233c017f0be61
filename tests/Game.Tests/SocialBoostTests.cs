using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.MarketV2Entity;
using Xunit;

namespace Game.Tests
{
	public class SocialBoostTests : EngineTest
	{
		[Fact]
		public void TheBuyDialogListsTheOffersBuyingOnePaysAndStartsItsCooldownAndAMarketBoostIsRead()
		{
			Boot();
			var buyDialog = SVUIManager.Instance.OpenCustomDialog<SocialBoostBuyViewModel>();
			buyDialog.Initialize(null);
			Assert.Equal(new[] { "coins", "cash" }, System.Array.ConvertAll(buyDialog.BuyCards, offer => offer.costCurrency));
			var card = NGUITools.AddChild(buyDialog.gameObject).AddComponent<SocialBoostBuyCardViewModel>();
			card.Initialize(buyDialog, buyDialog.BuyCards[0]);
			Assert.Equal(100, card.costCount);
			Assert.True(card.isCoinBottleBadgeOn);
			int coins = InventoryHelper.Currency.GetCount("coins");

			card.OnClickBuy();
			SVUIManager.Instance.GetOpenDialogByType<SocialBoostBuyConfirmViewModel>().OnClickBuy();

			Assert.Equal(coins - 100, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(1, InventoryHelper.Currency.GetCount("SocialBoost_Bottle"));
			Assert.InRange(card.cooldownRemaining, 3595, 3600);
			Assert.False(card.isCoinBottleBadgeOn);
			Assert.False(SVUIManager.Instance.AnyOpenDialogs());

			var server = SVGameManager.Instance.Server;
			var listed = server.Market.List("friend_1", SVGameManager.PlayerIDString, "Boost", new Dictionary<string, object> { { "boostId", "SocialBoost_Harvest" }, { "activatorId", "friend_1" } });
			listed.EndTime = server.Now + 3600;
			MarketV2EntityBoost boost = SocialBoostManager.Instance.GetActiveMarketBoostByID("SocialBoost_Harvest");
			Assert.False(boost.IsMine());
			Assert.InRange(boost.SecondsUntilExpired(), 3595, 3600);
			server.TimeOffsetSeconds = 3600;
			Assert.Empty(SocialBoostManager.Instance.GetActiveMarketBoosts());
		}

		[Fact]
		public void AMarketBoostWithoutAConfigurationOrForAnotherPlayerIsNotActive()
		{
			Boot();
			var server = SVGameManager.Instance.Server;
			var data = new Dictionary<string, object> { { "boostId", "SocialBoost_Unknown" }, { "activatorId", "friend_1" } };
			server.Market.List("friend_1", SVGameManager.PlayerIDString, "Boost", data).EndTime = server.Now + 3600;
			data = new Dictionary<string, object> { { "boostId", "SocialBoost_Harvest" }, { "activatorId", "friend_1" } };
			server.Market.List("friend_1", "player_2", "Boost", data).EndTime = server.Now + 3600;

			Assert.Empty(SocialBoostManager.Instance.GetActiveMarketBoosts());
		}
	}
}
