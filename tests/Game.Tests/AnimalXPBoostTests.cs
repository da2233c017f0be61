using UnityEngine;
using Wellezo.Payments.IAP;
using Xunit;

namespace Game.Tests
{
	public class AnimalXPBoostTests : EngineTest
	{
		static void FinishScreenshotTutorial()
		{
			SVQuestManager.Instance.StartQuest(SVQuestManager.Instance.GetQuest("FTUE_Screenshot"), true);
			SVQuestManager.Instance.CompleteQuestWithId("FTUE_Screenshot", false);
		}

		[Fact]
		public void TheAnimalXPBoostOffersItsWindowAndActivatesByGemsButNotByAnUnpaidDollarPurchase()
		{
			Boot();
			AnimalXPBoostManager manager = AnimalXPBoostManager.Instance;
			Assert.False(manager.IsFeatureReady());
			FinishScreenshotTutorial();
			Assert.True(manager.IsFeatureReady());
			Assert.True(manager.IsBoostEnabled);
			Assert.InRange(manager.GetTimeLeftForBoostBuildable(), 2 * 86400 - 5, 2 * 86400);

			var viewModel = new GameObject("AnimalXPBoostDialog").AddComponent<AnimalXPBoostViewModel>();
			EngineLoop.RunFrames(1);
			Assert.Equal("$1.99", viewModel.Price);
			Assert.Equal(50, viewModel.GemAmount);

			viewModel.OnBuyThroughDollarActivate();
			Assert.False(manager.IsBoostActive);
			Assert.Null(BoostManager.GetActiveBoostById("Animal_XP_2X_Boost"));

			InventoryHelper.Currency.Add("cash", 60 - InventoryHelper.Currency.GetCount("cash"), "test");
			viewModel.OnBuyThroughGemActivate();
			var confirm = SVUIManager.Instance.GetOpenDialogByType<SVGenericMultifunctionDialog>();
			UICamera.Notify(confirm.transform.Find("Button0").gameObject, "OnClick", null);

			Assert.Equal(10, InventoryHelper.Currency.GetCount("cash"));
			Assert.True(manager.IsBoostActive);
			Assert.Equal(43200, BoostManager.GetActiveBoostById("Animal_XP_2X_Boost").duration);
			Assert.Equal(10, LootTableManager.Instance.PeekDoobers(new LootArgs("loot_animal"))["xp"]);
		}

		[Fact]
		public void TheServerTurningTheExperimentOffOpensNoWindow()
		{
			var game = new GameObject("Boot").AddComponent<SVGameManager>();
			game.Server.ExperimentVariants["tt_xp_boost_master"] = 0;
			Assert.True(EngineLoop.RunUntil(() => game.GameLoaded, 300));
			FinishScreenshotTutorial();

			Assert.False(AnimalXPBoostManager.Instance.IsFeatureReady());
			Assert.False(AnimalXPBoostManager.Instance.IsBoostEnabled);
		}
	}
}
