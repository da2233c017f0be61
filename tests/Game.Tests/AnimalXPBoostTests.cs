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

		/// <summary>
		/// Sends OnClick straight to the button's object, with no screen position or camera
		/// involved.
		/// </summary>
		static void Tap(Transform button)
		{
			UICamera.Notify(button.gameObject, "OnClick", null);
		}

		[Fact]
		public void TheBoostsCardOpensItsDialogWhichActivatesTheBoostByGemsButNotByAnUnpaidDollarPurchase()
		{
			Boot();
			Assert.False(AnimalXPBoostManager.Instance.IsFeatureReady());
			FinishScreenshotTutorial();
			Assert.True(AnimalXPBoostManager.Instance.IsFeatureReady());
			// Two days is 172800 seconds, and the range allows up to five seconds less than that.
			Assert.InRange(AnimalXPBoostManager.Instance.GetTimeLeftForBoostBuildable(), 2 * 86400 - 5, 2 * 86400);
			EngineLoop.Quit();
			EngineLoop.Reset();
			Boot();
			AnimalXPBoostManager manager = AnimalXPBoostManager.Instance;

			Tap(SVUIManager.Instance.GetOpenDialogByType<AnimalXPBoostMOTDViewModel>().transform.Find("OkayButton"));
			EngineLoop.RunFrames(1);
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<AnimalXPBoostMOTDViewModel>());
			var dialog = SVUIManager.Instance.GetOpenDialogByType<AnimalXPBoostViewModel>();
			Assert.Equal("$1.99", dialog.Price);
			Assert.Equal(50, dialog.GemAmount);

			Tap(dialog.transform.Find("DollarButton"));
			Assert.False(manager.IsBoostActive);
			Assert.Null(BoostManager.GetActiveBoostById("Animal_XP_2X_Boost"));

			// Adds the difference so the balance is exactly 60 whatever it was: holding 25 adds
			// 35.
			InventoryHelper.Currency.Add("cash", 60 - InventoryHelper.Currency.GetCount("cash"), "test");
			Tap(dialog.transform.Find("GemButton"));
			var confirm = SVUIManager.Instance.GetOpenDialogByType<SVGenericMultifunctionDialog>();
			Tap(confirm.transform.Find("Button0"));

			// 60 held minus the 50-gem price the dialog showed.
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
