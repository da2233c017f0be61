using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class EventV2ScreensTests : EngineTest
	{
		static void MoveServerTimeTo(SVGameManager game, long time)
		{
			game.Server.TimeOffsetSeconds = time - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		[Fact]
		public void TheCraftingIntroStartsItsEventAndItsRewardCollectsThePhaseAndTheBonusQuestRewardShowsItsLootTable()
		{
			SVGameManager game = Boot();
			InventoryHelper.Currency.Add("xp", 10, "test");
			MoveServerTimeTo(game, 1767225600 + 60);
			EngineLoop.RunFrames(2);
			Assert.Equal("CraftingEventV2ActiveForAllState", StateMachineManager.GetStateName("event_harvest_festival"));

			var intro = new GameObject("IntroMOTD").AddComponent<CraftingEventV2_IntroMOTDViewModel>();
			intro.Initialize(null, StateMachineManager.GetContext("event_harvest_festival"));
			intro.StartEvent();
			Assert.Equal("CraftingEventV2ActiveState", StateMachineManager.GetStateName("event_harvest_festival"));

			int wheat = InventoryHelper.Currency.GetCount("wheat");
			SVQuestManager.Instance.CompleteQuestWithId("quest_welcome", false);
			var reward = SVUIManager.Instance.GetOpenDialogByType<CraftingEventV2_RewardViewModel>();
			Assert.Equal("icon_wheat", reward.rewardIcon);
			Assert.Equal("Harvest Basket", reward.rewardLabel);
			reward.collect();
			Assert.Equal("CraftingEventV2EndedState", StateMachineManager.GetStateName("event_harvest_festival"));
			Assert.Equal(wheat + 3, InventoryHelper.Currency.GetCount("wheat"));

			var bonus = new GameObject("BonusQuestReward").AddComponent<EventV2_BonusQuestRewarDialogViewModel>();
			bonus.Initialize(null, new ProtoEventV2BonusQuest { lootTableId = "loot_harvest" });
			Assert.Equal("icon_wheat", bonus.getRewardIcon);
			Assert.Equal("Harvest Basket", bonus.getRewardName);
		}

		[Fact]
		public void TheEventBoardOpensTheCoopEventsBuildingViewWithItsChallengesTheme()
		{
			SVGameManager game = Boot();
			InventoryHelper.Currency.Add("xp", 210, "test");
			MoveServerTimeTo(game, 1893456000 + 8 * 86400);
			EngineLoop.RunFrames(2);
			SVUIManager.Instance.CloseAllDialogs();
			EngineLoop.RunFrames(1);

			EventV2_GEM_MainViewModel main = EventBoardPlay.OpenEventScreen("coop_barn_raising");
			Assert.Equal("Coop_Main", main.GetComponent<SVDialog>().DialogId);
			Assert.Equal("theme_dairy", main.GetComponentInChildren<CoopEventV2_OrderBoardBuildingViewModel>().getThemeId);
		}
	}
}
