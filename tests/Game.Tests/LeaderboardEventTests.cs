/*
 * Plays a timed leaderboard event through its state machine by moving the test server's clock and
 * running frames. Each stage is started by tapping its intro, points earned are posted as the
 * player's score on the stage's leaderboard, each stage's end pays the tier its final rank
 * reaches, and the event ends after the last stage. PlayStage and EndStage carry a stage across
 * its states, and the orders-tab helpers open the event screen, where filled orders add points.
 * Several tests restart the engine to check what persists.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class LeaderboardEventTests : EngineTest
	{
		const string EventId = "lb_event";
		/// <summary>
		/// Stage 1 runs from this server time to three days later and stage 2 from four to seven
		/// days after it, as the info tab shows.
		/// </summary>
		const long Start = 1893456000;

		static string State()
		{
			return StateMachineManager.GetStateName(EventId);
		}

		static void MoveServerTimeTo(SVGameManager game, long time)
		{
			// The offset is the target minus the real clock, so the real clock plus the offset
			// reads the target; at a real time of 1000 and a target of 1060 the offset is 60.
			game.Server.TimeOffsetSeconds = time - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		/// <summary>Boots and closes the welcome quest's dialog, which the stages wait behind.</summary>
		static SVGameManager BootPastWelcome()
		{
			SVGameManager game = Boot();
			// Forty frames let the welcome quest's dialog open before every dialog is closed.
			EngineLoop.RunFrames(40);
			SVUIManager.Instance.CloseAllDialogs();
			return game;
		}

		const string Intro1 = "The Harvest Fair has begun! Earn Fair Points to climb its leaderboard.";
		const string Intro2 = "Week 2 of the Harvest Fair has begun: a new leaderboard awaits!";

		static void Tap(Component dialog, string button)
		{
			UICamera.Notify(dialog.transform.Find(button).gameObject, "OnClick", null);
		}

		/// <summary>Opens the event on the server's clock at that time and plays the stage's intro by its tap.</summary>
		static LeaderboardEventV2Manager.EventContext PlayStage(SVGameManager game, long time, string intro)
		{
			MoveServerTimeTo(game, time);
			EngineLoop.RunFrames(2);
			if (StateMachineManager.GetStateName("c4_bingo") == "Connect4EventV2TutorialState")
			{
				// Bingo opens with the fair, and the fair's stage waits behind its intro.
				TapMessage("Bingo is here! Fill the orders on its board to complete lines and win prizes.");
			}
			// 190 frames let the state machine reach Ready; the intro tap then moves it to Active
			// with no frames run between.
			EngineLoop.RunFrames(190);
			Assert.Equal("LeaderboardEventV2ReadyState", State());
			TapMessage(intro);
			Assert.Equal("LeaderboardEventV2ActiveState", State());
			// Tests keep this context and read its later changes, such as StageIndex becoming 1 in
			// the next stage.
			return LeaderboardEventV2Manager.Instance.GetContext();
		}

		[Fact]
		public void TheLeaderboardEventOpensRunsItsFirstStageAndPostsThePointsEarnedAsTheStagesScoreThatItsMainScreenRanks()
		{
			SVGameManager game = BootPastWelcome();
			Assert.Equal("LeaderboardEventV2NotStartedState", State());
			MoveServerTimeTo(game, Start + 60);
			EngineLoop.RunFrames(2);
			Assert.Equal("LeaderboardEventV2ActiveForAllState", State());

			LeaderboardEventV2Manager.EventContext context = PlayStage(game, Start + 60, Intro1);
			Assert.Equal(0, context.StageIndex);
			Assert.Equal("tier_a", context.PersonalGoalTierValue[0]);
			// Rivals are posted straight to stage 1's board 0; the player's score comes only from
			// the points added below.
			game.Server.Leaderboards.Post("lb_event_stage1", 0, "rival_1", 50);
			game.Server.Leaderboards.Post("lb_event_stage1", 0, "rival_2", 120);
			InventoryHelper.Currency.Add("lb_points", 30, "test");
			InventoryHelper.Currency.Add("lb_points", 50, "test");
			// The grants of 30 and 50 are summed into one posted score of 80.
			Assert.Equal(80, game.Server.Leaderboards.Ranking("lb_event_stage1", 0).Single(e => e.PlayerId == SVGameManager.PlayerIDString).Score);

			// 210 xp levels the player up, which brings the Weekly Rally's intro that must be
			// tapped before the event screen opens.
			InventoryHelper.Currency.Add("xp", 210, "test");
			SVUIManager.Instance.CloseAllDialogs();
			EngineLoop.RunFrames(1);
			TapMessage("The Weekly Rally has begun! Earn its points this week to reach its rewards.");
			EventV2_GEM_MainViewModel main = EventBoardPlay.OpenEventScreen(EventId);
			Assert.Equal("Leaderboard_Main", main.GetComponent<SVDialog>().DialogId);
			var tab = main.GetComponentInChildren<LeaderboardEventV2_LeaderboardTabViewModel>();
			// Scores of 120, 80 and 50 rank the player second of three members.
			Assert.Equal(2, tab.getPlayerPosition);
			Assert.Equal(3, tab.getMemberCount);
			Assert.Equal(new[] { "rival_2", SVGameManager.PlayerIDString, "rival_1" }, tab.getWorldleaderboardPlayerDataInfo.Select(p => p.PlayerId));
			Assert.Equal("Harvest Fair: Week 1", tab.getPhaseName);
			// Tab 1 replaces the leaderboard tab with the info tab, whose dates are the stages'
			// starts and ends in seconds, 86400 to a day.
			UICamera.Notify(main.GetComponentsInChildren<TabViewModel>()[1].gameObject, "OnClick", null);
			EngineLoop.RunFrames(1);
			Assert.Null(main.GetComponentInChildren<LeaderboardEventV2_LeaderboardTabViewModel>());
			var info = main.GetComponentInChildren<LeaderboardEventV2_InfoTabViewModel>();
			Assert.Equal(new[] { Start, Start + 4 * 86400 }, info.getStageStartDates);
			Assert.Equal(new[] { Start + 3 * 86400, Start + 7 * 86400 }, info.getStageEndDates);
		}

		/// <summary>Ends the stage in play on the server's clock and waits for its reward dialog.</summary>
		static LeaderboardEventV2_RewardDialogViewModel EndStage(SVGameManager game, long time)
		{
			MoveServerTimeTo(game, time);
			EngineLoop.RunFrames(190);
			Assert.Equal("LeaderboardEventV2RewardState", State());
			return SVUIManager.Instance.GetOpenDialogByType<LeaderboardEventV2_RewardDialogViewModel>();
		}

		[Fact]
		public void EachStagesEndPaysTheTierItsRankReachesOnceThenTheEventCoolsDownAndEndsAfterTheLastStageCleaningUpItsPointsForItsLeastCoins()
		{
			SVGameManager game = BootPastWelcome();
			new GameObject("Camera").AddComponent<Camera>();
			LeaderboardEventV2Manager.EventContext context = PlayStage(game, Start + 60, Intro1);
			// Rivals 1 to 9 score 10 to 90, so the player's 95 is first of ten.
			for (int i = 1; i <= 9; i++)
			{
				game.Server.Leaderboards.Post("lb_event_stage1", 0, "rival_" + i, 10 * i);
			}
			InventoryHelper.Currency.Add("lb_points", 95, "test");
			int cash = InventoryHelper.Currency.GetCount("cash");

			MoveServerTimeTo(game, Start + 3 * 86400 + 60);
			// The stage's final sync must happen before the reward dialog shows.
			Assert.True(EngineLoop.RunUntil(() => context.CurrentStageData.finalScoreSynced, 190));
			// A score posted after the stage's final sync counts neither for the place nor for the player count.
			game.Server.Leaderboards.Post("lb_event_stage1", 0, "rival_late", 500);
			LeaderboardEventV2_RewardDialogViewModel reward = null;
			Assert.True(EngineLoop.RunUntil(() => (reward = SVUIManager.Instance.GetOpenDialogByType<LeaderboardEventV2_RewardDialogViewModel>()) != null, 190));
			// Place 1 of 10 reaches the gold tier.
			Assert.Equal("gold", reward.getTierId);
			Assert.Equal(1, reward.getFinalPosition);
			Assert.Equal(10, reward.getFinalCardinality);
			Tap(reward, "CollectButton");
			// Calling collect again after the button's collect still pays the 20 cash only once.
			reward.collect();
			Assert.Equal(cash + 20, InventoryHelper.Currency.GetCount("cash"));
			Assert.Equal("LeaderboardEventV2CoolDownState", State());
			// 100 more frames at the same clock leave the event in cooldown.
			EngineLoop.RunFrames(100);
			Assert.Equal("LeaderboardEventV2CoolDownState", State());

			PlayStage(game, Start + 4 * 86400 + 60, Intro2);
			Assert.Equal(1, context.StageIndex);
			// Four rivals at 100 put the player's 40 last of five, which reaches no trophy tier:
			// 10 coins and no cash.
			for (int i = 1; i <= 4; i++)
			{
				game.Server.Leaderboards.Post("lb_event_stage2", 0, "rival_" + i, 100);
			}
			InventoryHelper.Currency.Add("lb_points", 40, "test");
			int coins = InventoryHelper.Currency.GetCount("coins");
			reward = EndStage(game, Start + 7 * 86400 + 60);
			Assert.Equal("notrophy", reward.getTierId);
			Tap(reward, "CollectButton");
			Assert.Equal(coins + 10, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(cash + 20, InventoryHelper.Currency.GetCount("cash"));

			// With no further stage the event moves to its end sequence, which starts the lb_end
			// quest; tapping its closing message ends the event.
			EngineLoop.RunFrames(100);
			Assert.Equal("LeaderboardEventV2EndSequenceState", State());
			Assert.True(SVQuestManager.isQuestActive("lb_end"));
			TapMessage("The Harvest Fair is over. Thank you for taking part!");
			Assert.Equal("LeaderboardEventV2EndState", State());
			Assert.False(context.ActiveForMe);
			Assert.Equal(-1, context.StageIndex);
			// The end clears the lb_points left from both stages and adds 1000 coins on top of the
			// stage-2 reward.
			Assert.Equal(0, InventoryHelper.Currency.GetCount("lb_points"));
			Assert.Equal(coins + 10 + 1000, InventoryHelper.Currency.GetCount("coins"));
		}

		[Fact]
		public void TheStagesScoreAndTheRewardStateSurviveARestartAndTheRewardIsPaidOnce()
		{
			SVGameManager game = BootPastWelcome();
			PlayStage(game, Start + 60, Intro1);
			InventoryHelper.Currency.Add("lb_points", 70, "test");
			// One frame lets the score be saved before the restart.
			EngineLoop.RunFrames(1);
			EngineLoop.Reset();
			game = Boot();
			Assert.Equal("LeaderboardEventV2ActiveState", State());
			Assert.Equal(70, LeaderboardEventV2Manager.Instance.GetContext().CurrentStageData.score);

			int cash = InventoryHelper.Currency.GetCount("cash");
			EndStage(game, Start + 3 * 86400 + 60);
			EngineLoop.RunFrames(1);
			EngineLoop.Reset();
			game = BootPastWelcome();
			new GameObject("Camera").AddComponent<Camera>();
			Assert.Equal("LeaderboardEventV2RewardState", State());
			// The clock is set again on the rebooted game's server before waiting for the reward
			// dialog.
			MoveServerTimeTo(game, Start + 3 * 86400 + 60);
			EngineLoop.RunFrames(190);
			Tap(SVUIManager.Instance.GetOpenDialogByType<LeaderboardEventV2_RewardDialogViewModel>(), "CollectButton");
			Assert.Equal(cash + 20, InventoryHelper.Currency.GetCount("cash"));
			Assert.Equal("LeaderboardEventV2CoolDownState", State());
			// isRewarded marks stage 0 as paid, and the cash has risen by 20 only once across the
			// restart.
			Assert.True(LeaderboardEventV2Manager.Instance.GetContext().GetStageData(0).isRewarded);
		}

		/// <summary>The player opens the fair from the event board and taps its orders tab.</summary>
		static EventV2_GEM_MainViewModel OpenOrdersTab()
		{
			EventV2_GEM_MainViewModel main = EventBoardPlay.OpenEventScreen(EventId);
			// Tab index 2 is the orders tab; 0 is the leaderboard tab and 1 the info tab.
			UICamera.Notify(main.GetComponentsInChildren<TabViewModel>()[2].gameObject, "OnClick", null);
			return main;
		}

		/// <summary>The player levels up, reads the Weekly Rally's intro and opens the fair's orders tab.</summary>
		static EventV2_GEM_MainViewModel LevelUpAndOpenOrdersTab()
		{
			InventoryHelper.Currency.Add("xp", 210, "test");
			SVUIManager.Instance.CloseAllDialogs();
			TapMessage("The Weekly Rally has begun! Earn its points this week to reach its rewards.");
			return OpenOrdersTab();
		}

		[Fact]
		public void TheEventBoardOpensTheOrdersTabWhoseFilledOrdersPostThePointsThatTheLeaderboardTabRanksAndATimedOrderActivatesThePointsBoost()
		{
			SVGameManager game = BootPastWelcome();
			LeaderboardEventV2Manager.EventContext context = PlayStage(game, Start + 60, Intro1);
			game.Server.Leaderboards.Post("lb_event_stage1", 0, "rival_1", 20);
			EventV2_GEM_MainViewModel main = LevelUpAndOpenOrdersTab();
			var slot = main.GetComponentInChildren<LeaderboardEventV2_OfferSlotViewModel>();
			// All wheat is removed so the first fill cannot pay for its order.
			InventoryHelper.Currency.Remove("wheat", InventoryHelper.Currency.GetCount("wheat"), "test");
			Tap(slot, "FillButton");
			Assert.Equal(0L, context.CurrentStageData.score);
			// The failed fill adds no points and opens NotEnoughItems, which its OK button closes.
			Tap(SVUIManager.Instance.GetOpenDialogs().Single(d => d.DialogId == "NotEnoughItems"), "OkayButton");
			Assert.DoesNotContain(SVUIManager.Instance.GetOpenDialogs(), d => d.DialogId == "NotEnoughItems");

			InventoryHelper.Currency.Add("wheat", 3, "test");
			Tap(slot, "FillButton");
			// With 3 wheat the fill succeeds: 10 points and the first timed-order threshold count,
			// with no boost yet.
			Assert.Equal(1, context.CurrentStageData.thresholdCountForTimedOrders);
			Assert.Equal(10L, context.CurrentStageData.score);
			Assert.Empty(BoostManager.GetActiveBoostsByGroupId(EventId));
			Assert.True(slot.IsTimedOrder);
			// The slot now holds a timed order; filling it adds 20, making 30, and activates the
			// boost lb_event_Boost_EventPoints_50.
			Tap(slot, "FillButton");
			Assert.Equal("lb_event_Boost_EventPoints_50", BoostManager.GetActiveBoostsByGroupId(EventId).Single().id);
			Assert.Equal(30L, context.CurrentStageData.score);

			UICamera.Notify(main.GetComponentsInChildren<TabViewModel>()[0].gameObject, "OnClick", null);
			var tab = main.GetComponentInChildren<LeaderboardEventV2_LeaderboardTabViewModel>();
			// The posted 30 puts the player above rival_1's 20.
			Assert.Equal(1, tab.getPlayerPosition);
			Assert.Equal(new[] { SVGameManager.PlayerIDString, "rival_1" }, tab.getWorldleaderboardPlayerDataInfo.Select(p => p.PlayerId));
		}

		[Fact]
		public void TheOrdersTabsSlotKeepsItsOrderAndItsTrashedWaitAcrossARestartAndRefreshStillCostsCash()
		{
			SVGameManager game = BootPastWelcome();
			PlayStage(game, Start + 60, Intro1);
			EventV2_GEM_MainViewModel main = LevelUpAndOpenOrdersTab();
			InventoryHelper.Currency.Add("wheat", 2, "test");
			Tap(main.GetComponentInChildren<LeaderboardEventV2_OfferSlotViewModel>(), "FillButton");
			// After the fill the slot holds a timed order; trashing it marks it skipped, and one
			// frame saves that before the restart.
			Tap(main.GetComponentInChildren<LeaderboardEventV2_OfferSlotViewModel>(), "TrashButton");
			EngineLoop.RunFrames(1);
			EngineLoop.Reset();

			BootPastWelcome();
			main = OpenOrdersTab();
			var slot = main.GetComponentInChildren<LeaderboardEventV2_OfferSlotViewModel>();
			Assert.True(slot.IsTimedOrder);
			Assert.True(slot.isSkipped);
			InventoryHelper.Currency.Add("cash", 5, "test");
			// Refresh on the skipped slot still takes cash: after 5 is added, the balance is 4.
			Tap(slot, "RefreshButton");
			Assert.Equal(4, InventoryHelper.Currency.GetCount("cash"));
		}

		[Fact]
		public void AFilledTimedOrdersBoostPaysTheNextOrderOneAndAHalfTimesItsPointsUntilItExpires()
		{
			SVGameManager game = BootPastWelcome();
			LeaderboardEventV2Manager.EventContext context = PlayStage(game, Start + 60, Intro1);
			EventV2_GEM_MainViewModel main = LevelUpAndOpenOrdersTab();
			var slot = main.GetComponentInChildren<LeaderboardEventV2_OfferSlotViewModel>();
			InventoryHelper.Currency.Add("wheat", 6, "test");
			Tap(slot, "FillButton");
			Tap(slot, "FillButton");
			// The first fill gives 10 and the timed one 20, which activates the boost.
			Assert.Equal(30L, context.CurrentStageData.score);
			EngineLoop.RunFrames(10);
			Tap(slot, "FillButton");
			// With the boost active, the next order's 10 points become 15, raising the score from
			// 30 to 45.
			Assert.Equal(45L, context.CurrentStageData.score);

			// 1900 seconds on from the stage's opening time the boost has expired, and the next
			// fill adds 20 with no boost applied.
			MoveServerTimeTo(game, Start + 60 + 1900);
			EngineLoop.RunFrames(2);
			Tap(slot, "FillButton");
			Assert.Equal(65L, context.CurrentStageData.score);
		}
	}
}
