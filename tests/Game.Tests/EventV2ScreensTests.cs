/*
 * Drives two timed-event flows through the UI the way a player would, and checks the event's
 * state-machine state, the open dialogs and the wheat count after each step. Each test moves the
 * server clock into the event's window and runs frames so the event can react. It then opens the
 * event's screens by taps. MoveServerTimeTo sets the server's time offset, and Tap sends OnClick
 * to a named child of a dialog; both tests use these helpers.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class EventV2ScreensTests : EngineTest
	{
		/// <summary>
		/// The offset is the gap between the wanted Unix time and the device's current Unix
		/// seconds. For example, a wanted time of 1000 at a device time of 900 gives an offset of
		/// 100.
		/// </summary>
		static void MoveServerTimeTo(SVGameManager game, long time)
		{
			game.Server.TimeOffsetSeconds = time - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		/// <summary>
		/// Find looks the button up by its child path under the dialog; a wrong name returns null,
		/// so the .gameObject call then fails the test.
		/// </summary>
		static void Tap(Component dialog, string button)
		{
			UICamera.Notify(dialog.transform.Find(button).gameObject, "OnClick", null);
		}

		[Fact]
		public void TheCraftingEventsIntroCardOpensWhileItIsOpenToAllStartsItItsRewardsButtonCollectsThePhaseAndItsBonusQuestPaysByItsDialog()
		{
			SVGameManager game = Boot();
			TapMessage("Welcome to your farm! Plant, harvest and trade to grow it.");
			// Sixty seconds past the fixed start, the event is expected to be open to all players;
			// the frames let its state machine catch up.
			MoveServerTimeTo(game, 1767225600 + 60);
			EngineLoop.RunFrames(100);
			Assert.Equal("CraftingEventV2ActiveForAllState", StateMachineManager.GetStateName("event_harvest_festival"));
			// The intro card is not expected yet: it only comes once the XP below is added.
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<CraftingEventV2_IntroMOTDViewModel>());

			// The event's level opens its card, behind the weekly challenge's intro that the level opens too.
			InventoryHelper.Currency.Add("xp", 10, "test");
			TapMessage("The Weekly Rally has begun! Earn its points this week to reach its rewards.");
			CraftingEventV2_IntroMOTDViewModel intro = null;
			// The assignment inside the lambda keeps the found card for the tap that follows; the
			// assert fails if no card is open within 100 frames.
			Assert.True(EngineLoop.RunUntil(() => (intro = SVUIManager.Instance.GetOpenDialogByType<CraftingEventV2_IntroMOTDViewModel>()) != null, 100));
			Tap(intro, "StartButton");
			// Starting from the card is expected to leave no message-of-the-day dialog behind.
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<MotdMainDialog>());

			// The phase's quest (the welcome) is done: its reward is there at once; the bonus quest starts.
			Assert.Equal("CraftingEventV2RewardState", StateMachineManager.GetStateName("event_harvest_festival"));
			// One frame lets the bonus quest start before its check.
			EngineLoop.RunFrames(1);
			Assert.True(SVQuestManager.isQuestActive("festival_bonus_1"));
			int wheat = InventoryHelper.Currency.GetCount("wheat");
			var reward = SVUIManager.Instance.GetOpenDialogByType<CraftingEventV2_RewardViewModel>();
			Assert.Equal("icon_wheat", reward.rewardIcon);
			Assert.Equal("Harvest Basket", reward.rewardLabel);
			Tap(reward, "CollectButton");
			Assert.Equal("CraftingEventV2EndedState", StateMachineManager.GetStateName("event_harvest_festival"));
			// Collecting the phase reward adds three wheat to the count taken before the collect.
			Assert.Equal(wheat + 3, InventoryHelper.Currency.GetCount("wheat"));
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<CraftingEventV2_RewardViewModel>());

			// The phase's wheat completes the bonus quest, whose reward dialog shows its loot and pays it by its button.
			EventV2_BonusQuestRewarDialogViewModel bonus = null;
			// The bonus dialog is expected within ten frames of the phase ending.
			Assert.True(EngineLoop.RunUntil(() => (bonus = SVUIManager.Instance.GetOpenDialogByType<EventV2_BonusQuestRewarDialogViewModel>()) != null, 10));
			Assert.Equal("icon_wheat", bonus.getRewardIcon);
			Assert.Equal("Harvest Basket", bonus.getRewardName);
			Tap(bonus, "CollectButton");
			// Two frames let the dialog close and the payout land; the bonus adds three more
			// wheat, so six in all.
			EngineLoop.RunFrames(2);
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<EventV2_BonusQuestRewarDialogViewModel>());
			Assert.Equal(wheat + 6, InventoryHelper.Currency.GetCount("wheat"));
		}

		[Fact]
		public void TheEventBoardOpensTheCoopEventsBuildingViewWithItsChallengesTheme()
		{
			SVGameManager game = Boot();
			InventoryHelper.Currency.Add("xp", 210, "test");
			// The clock is set to eight days (8 × 86400 seconds) past a fixed moment, a time at
			// which the co-op event is expected to be running.
			MoveServerTimeTo(game, 1893456000 + 8 * 86400);
			EngineLoop.RunFrames(2);
			// Closing every dialog opened by the boot and the time jump keeps them from catching
			// the tap on the board.
			SVUIManager.Instance.CloseAllDialogs();
			EngineLoop.RunFrames(1);

			EventV2_GEM_MainViewModel main = EventBoardPlay.OpenEventScreen("coop_barn_raising");
			// The dialog id and the theme show that the co-op event's own building view opened,
			// not just any event screen.
			Assert.Equal("Coop_Main", main.GetComponent<SVDialog>().DialogId);
			Assert.Equal("theme_dairy", main.GetComponentInChildren<CoopEventV2_OrderBoardBuildingViewModel>().getThemeId);
		}
	}
}
