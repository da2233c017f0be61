using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class LandExpansionTests : EngineTest
	{
		static void Tap(GameObject button)
		{
			UICamera.Notify(button, "OnClick", null);
		}

		const string PurchaseText = "Clear this land for";

		/// <summary>The open message that begins with the text (the timed events that open with the sale show theirs too), or null.</summary>
		static SVGenericMultifunctionDialog Message(string text)
		{
			return SVUIManager.Instance.GetOpenDialogs().Select(d => d.GetComponentInChildren<SVGenericMultifunctionDialog>(true)).LastOrDefault(d => d != null && d.Label("Body").text.StartsWith(text));
		}

		/// <summary>Taps the first button of the message that begins with the text.</summary>
		static void TapMessage(string text)
		{
			Assert.True(EngineLoop.RunUntil(() => Message(text) != null, 60));
			Tap(Message(text).transform.Find("Button0").gameObject);
		}

		/// <summary>The purchase dialog that a plot opens: its first button buys.</summary>
		static void Buy()
		{
			TapMessage(PurchaseText);
		}

		/// <summary>The HUD's sale widget opens the sale's card; its show-me button pans to the first plot on sale and asks to buy it.</summary>
		static void ShowMe()
		{
			Tap(HUD.getHUDElementByName("LandExpansionSale"));
			Tap(SVUIManager.Instance.GetOpenDialogByType<LandExpansionSaleDialog>().transform.Find("ShowMeButton").gameObject);
			Buy();
		}

		/// <summary>Boots a new player an hour into the land sale, with the parts for ten plots.</summary>
		static SVGameManager BootIntoSale()
		{
			SVGameManager game = Boot();
			TapMessage("Welcome to your farm!");
			game.Server.TimeOffsetSeconds = 1893456000 + 3600 - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			foreach (string part in new[] { "expansion_deed", "expansion_stake", "expansion_mallet" })
			{
				InventoryHelper.Currency.Add(part, 10, "test");
			}
			EngineLoop.RunFrames(35);
			return game;
		}

		[Fact]
		public void DuringTheLandSaleTheHudCountsDownAPlotTappedIsBoughtAtTheSalePriceAndFiveOpenTheReward()
		{
			SVGameManager game = BootIntoSale();
			var hud = HUD.getHUDElementByName("LandExpansionSale").GetComponent<LandExpansionHudViewModel>();
			LandExpansionManager lands = LandExpansionManager.Instance;
			Assert.True(hud.isActive);
			Assert.Equal(50, hud.discountPercentage);
			Assert.Equal(6, LandExpansionSale.Instance.LandsOnSale.Count);
			long timeLeft = hud.timeLeft;
			game.Server.TimeOffsetSeconds += 60;
			EngineLoop.RunFrames(30);
			Assert.InRange(timeLeft - hud.timeLeft, 60, 61);

			ShowMe();
			Assert.True(lands.IsPurchased("expansion_1_0"));
			Assert.Equal(240, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(8, InventoryHelper.Currency.GetCount("expansion_mallet"));
			Assert.Equal(1, lands.TotalPurchasedOnSale);

			// The next plot shows beside it: a tap on it asks to buy it; a tap on the bought plot asks nothing.
			Vector3 plot = Camera.main.WorldToViewportPoint(lands.GetLandExpansion("expansion_2_0").position + new Vector3(0.5f, 0.5f, 0f));
			Assert.True(plot.x > 0f && plot.x < 1f && plot.y > 0f && plot.y < 1f);
			TapMessage("The Weekly Rally has begun!");
			FarmBoardTests.Tap(new Vector2(plot.x * Screen.width, plot.y * Screen.height));
			Buy();
			Assert.True(lands.IsPurchased("expansion_2_0"));
			plot = Camera.main.WorldToViewportPoint(lands.GetLandExpansion("expansion_1_0").position + new Vector3(5f, 5f, 0f));
			FarmBoardTests.Tap(new Vector2(plot.x * Screen.width, plot.y * Screen.height));
			Assert.Null(Message(PurchaseText));

			for (int i = 0; i < 3; i++)
			{
				ShowMe();
			}
			Assert.Equal(5, lands.TotalPurchasedOnSale);
			var reward = SVUIManager.Instance.GetOpenDialogByType<LandExpansionSaleRewardDialog>();
			int cash = InventoryHelper.Currency.GetCount("cash");
			Tap(reward.transform.Find("CollectButton").gameObject);
			EngineLoop.RunFrames(60);
			Assert.Equal(cash + 10, InventoryHelper.Currency.GetCount("cash"));
			Assert.False(lands.IsEligibleForRewards);

			EngineLoop.Reset();
			game = Boot();
			Assert.Equal(5, LandExpansionManager.Instance.TotalPurchasedOnSale);
			Assert.True(LandExpansionManager.Instance.HasRewardCollected);
			Assert.True(LandExpansionManager.Instance.IsPurchased("expansion_2_0"));
		}

		/// <summary>Opens the sale's card from the HUD, counts the ticks it shows once the newest has come in, and closes it.</summary>
		static int CardTicks()
		{
			Tap(HUD.getHUDElementByName("LandExpansionSale"));
			EngineLoop.RunFrames(30);
			var card = SVUIManager.Instance.GetOpenDialogByType<LandExpansionSaleDialog>();
			Tap(card.transform.Find("CloseButton").gameObject);
			return card.SignChecks.Count(tick => tick.activeSelf);
		}

		[Fact]
		public void TheLandSaleCardShowsAsManyTicksAsPlotsBought()
		{
			BootIntoSale();
			Assert.Equal(0, CardTicks());
			ShowMe();
			ShowMe();
			Assert.Equal(2, CardTicks());
		}

		[Fact]
		public void APlotThePlayerCannotPayOrThatIsNotNextToBoughtLandIsRefusedAndNothingIsTaken()
		{
			Boot();
			LandExpansionManager lands = LandExpansionManager.Instance;
			ProtoLandExpansion plot = lands.GetLandExpansion("expansion_2_0");
			Assert.False(lands.PurchaseExpansion(plot));
			Assert.Equal(250, InventoryHelper.Currency.GetCount("coins"));

			foreach (string part in new[] { "expansion_deed", "expansion_stake", "expansion_mallet" })
			{
				InventoryHelper.Currency.Add(part, 10, "test");
			}
			plot.enforceAdjacency = true;
			try
			{
				Assert.False(lands.PurchaseExpansion(plot));
				// A plot whose data leaves out its contents costs its coins and parts.
				lands.GetLandExpansion("expansion_1_0").dc_plotContains = null;
				Assert.True(lands.PurchaseExpansion(lands.GetLandExpansion("expansion_1_0")));
				Assert.True(lands.PurchaseExpansion(plot));
				Assert.Equal(210, InventoryHelper.Currency.GetCount("coins"));
			}
			finally
			{
				plot.enforceAdjacency = false;
			}
		}
	}
}
