using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class LandExpansionTests : EngineTest
	{
		[Fact]
		public void LandExpansion()
		{
			SVGameManager game = Boot();
			game.Server.TimeOffsetSeconds = 1893456000 + 3600 - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			foreach (string part in new[] { "expansion_deed", "expansion_stake", "expansion_mallet" })
			{
				InventoryHelper.Currency.Add(part, 10, "test");
			}
			var hud = new GameObject("LandSaleHud").AddComponent<LandExpansionHudViewModel>();
			EngineLoop.RunFrames(35);
			LandExpansionManager lands = LandExpansionManager.Instance;
			Assert.True(hud.isActive);
			Assert.Equal(50, hud.discountPercentage);
			Assert.Equal(6, LandExpansionSale.Instance.LandsOnSale.Count);
			long timeLeft = hud.timeLeft;
			game.Server.TimeOffsetSeconds += 60;
			EngineLoop.RunFrames(30);
			Assert.InRange(timeLeft - hud.timeLeft, 60, 61);

			ProtoLandExpansion plot = lands.FirstLandOnSale();
			Assert.True(lands.OnTapWorld(plot));
			UICamera.Notify(SVUIManager.Instance.GetOpenDialogByType<SVGenericMultifunctionDialog>().transform.Find("Button0").gameObject, "OnClick", null);
			Assert.True(lands.IsPurchased(plot.id));
			Assert.Equal(240, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(8, InventoryHelper.Currency.GetCount("expansion_mallet"));
			Assert.False(lands.PurchaseExpansion(plot));
			Assert.Equal(240, InventoryHelper.Currency.GetCount("coins"));

			for (int i = 0; i < 4; i++)
			{
				Assert.True(lands.PurchaseExpansion(lands.FirstLandOnSale()));
			}
			var reward = SVUIManager.Instance.GetOpenDialogByType<LandExpansionSaleRewardDialog>();
			int cash = InventoryHelper.Currency.GetCount("cash");
			reward.OnButtonClick();
			EngineLoop.RunFrames(60);
			Assert.Equal(cash + 10, InventoryHelper.Currency.GetCount("cash"));
			Assert.False(lands.IsEligibleForRewards);

			EngineLoop.Reset();
			game = Boot();
			Assert.Equal(5, LandExpansionManager.Instance.TotalPurchasedOnSale);
			Assert.True(LandExpansionManager.Instance.HasRewardCollected);
			Assert.True(LandExpansionManager.Instance.IsPurchased(plot.id));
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
