/*
 * Follows quests defined in the shipped data from boot to completion. It covers the welcome
 * quest's actions and reward, quest state across a restart, the terms quest, the boost-collection
 * quest started by a level-up, and the login-series HUD button. Handlers on static notifications
 * are removed in finally blocks, and restarts go through EngineLoop.Quit or Reset followed by a
 * new Boot.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class QuestTests : EngineTest
	{
		[Fact]
		public void TheWelcomeQuestRunsItsActionsAndCompletesWithItsReward()
		{
			// The handler is added before Boot so that the ADDED and ACTIVE events raised during
			// boot are caught.
			var events = new List<string>();
			System.Action<string, SVQuestEventType> onQuest = (id, type) => events.Add(id + ":" + type);
			SVEngineNotifications.QuestEvent += onQuest;
			try
			{
				Boot();
				Assert.True(SVQuestManager.isQuestActive("quest_welcome"));
				Assert.Equal(new[] { "quest_welcome:ADDED", "quest_welcome:ACTIVE" }, events.Where(e => e.StartsWith("quest_welcome")));

				// The quest's first action waits one second: no dialog is open after 15 frames,
				// and the body dialog is open after 45.
				EngineLoop.RunFrames(15);
				Assert.False(SVUIManager.Instance.AnyOpenDialogs());
				EngineLoop.RunFrames(30);
				SVGenericMultifunctionDialog dialog = SVUIManager.Instance.GetOpenDialogByType<SVGenericMultifunctionDialog>();
				Assert.Equal("Welcome to your farm! Plant, harvest and trade to grow it.", dialog.Label("Body").text);
				// SeenWelcome stays 0 while the dialog is open; the actions after the dialog run
				// only once its button is clicked.
				Assert.Equal(0, InventoryHelper.GetFlag("SeenWelcome"));

				UICamera.Notify(dialog.transform.Find("Button0").gameObject, "OnClick", null);
				EngineLoop.RunFrames(3);

				Assert.Equal(1, InventoryHelper.GetFlag("SeenWelcome"));
				Assert.True(SVQuestManager.isQuestCompleted("quest_welcome"));
				Assert.Contains("quest_welcome:PROGRESS", events);
				Assert.Equal("quest_welcome:COMPLETE", events.Last(e => e.StartsWith("quest_welcome")));
				Assert.Equal(5, InventoryHelper.Currency.GetCount("wheat"));
			}
			finally
			{
				SVEngineNotifications.QuestEvent -= onQuest;
			}
		}

		[Fact]
		public void AQuestsStateIsKeptInTheSaveAndAResetQuestStartsAgain()
		{
			Boot();
			// Completing the quest this way grants no reward, so wheat stays 0.
			SVQuestManager.Instance.CompleteQuestWithId("quest_welcome", false);
			Assert.Equal(0, InventoryHelper.Currency.GetCount("wheat"));
			EngineLoop.RunFrames(1);

			EngineLoop.Reset();
			Boot();
			Assert.True(SVQuestManager.isQuestCompleted("quest_welcome"));

			SVQuestManager.Instance.ResetQuest("quest_welcome");
			Assert.False(SVQuestManager.isQuestStarted("quest_welcome"));
			// Started again by hand, the quest completes on the welcome_read event and this time
			// pays its 5 wheat.
			SVQuestManager.Instance.StartQuest(SVQuestManager.Instance.GetQuest("quest_welcome"), true);
			QuestHooks.RaiseGenericQuestEvent("welcome_read");
			EngineLoop.RunFrames(1);
			Assert.True(SVQuestManager.isQuestCompleted("quest_welcome"));
			Assert.Equal(5, InventoryHelper.Currency.GetCount("wheat"));
		}

		[Fact]
		public void ANewPlayerWhoQuitsWithTheTermsOpenIsShownThemAgainAndAcceptsThem()
		{
			Boot(acceptTerms: false);
			Assert.True(EngineLoop.RunUntil(() => SVUIManager.Instance.GetOpenDialogByType<TOSFirstTimeDialog>() != null, 2));
			EngineLoop.Quit();
			EngineLoop.Reset();

			Boot();
			EngineLoop.RunFrames(3);
			Assert.NotEqual(0, FeatureTOS.TOSDialog.highestAckedVersion);
			Assert.True(SVQuestManager.isQuestCompleted("quest_tos"));
		}

		[Fact]
		public void ReachingLevelTwoByBuyingAPlotStartsTheBoostCollectionsQuest()
		{
			// Moves the server clock to one hour after 1893456000, the LandExpansionSaleStart
			// setting, which is inside the sale that ends at 1894060800.
			Boot().Server.TimeOffsetSeconds = 1893456000 + 3600 - System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			foreach (string part in new[] { "expansion_deed", "expansion_stake", "expansion_mallet" })
			{
				InventoryHelper.Currency.Add(part, 10, "test");
			}
			EngineLoop.RunFrames(35);
			// The land sale's card pans to a plot on sale; the plot bought pays 10 xp.
			UICamera.Notify(HUD.getHUDElementByName("LandExpansionSale"), "OnClick", null);
			UICamera.Notify(SVUIManager.Instance.GetOpenDialogByType<LandExpansionSaleDialog>().transform.Find("ShowMeButton").gameObject, "OnClick", null);
			// The sale halves each expansion_N_0 plot's 20 coins to 10, matching
			// LandExpansionSaleDiscount 50, and the plot's part amounts of 1, 2 and 3 appear here
			// as 1, 1 and 2.
			TapMessage("Clear this land for 10 coins, 1 expansion_deed, 1 expansion_stake, 2 expansion_mallet?");

			Assert.Equal(2, SVLevelManager.Instance.Level);
			// The plot's 10 xp is level_2's requirement, which is the BoostCollectionLevelUnlock
			// setting; once it is reached, the quest's isBoostCollectionActive() requirement lets
			// it auto-start.
			Assert.True(SVQuestManager.isQuestActive("Boost_Collection_Series_01"));
		}

		[Fact]
		public void TheLoginSeriesHudButtonOpensTheQuestLogAndTracksTheTap()
		{
			SVGameManager game = Boot();
			// 360 xp is level_9's requirement, the level from which the login-series button shows.
			InventoryHelper.Currency.Add("xp", 360, "play");
			EngineLoop.RunFrames(31);
			UICamera.Notify(HUD.getHUDElementByName("LoginSeriesQuest").transform.Find("Button").gameObject, "OnClick", null);
			// Sends the tracked events at once, so the server has already received the hud_clicks
			// record when the assert reads it.
			StatManager.Instance.TrackService.SendImmediately();

			Assert.Contains(SVUIManager.Instance.GetOpenDialogs(), d => d.name.StartsWith("QuestLog"));
			Assert.Contains(game.Server.Services.Received("track"), r => r.Contains("\"hud_clicks\"") && r.Contains("quest_loginseries"));
		}
	}
}
