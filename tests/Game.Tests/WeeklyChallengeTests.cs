using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class WeeklyChallengeTests : EngineTest
	{
		/// <summary>
		/// Key of the event's state machine, also the id of its cell on the event board.
		/// </summary>
		const string EventId = "weekly_challenge";
		/// <summary>
		/// Start from which PlayWeek counts the tournament's weekly periods.
		/// </summary>
		const long BoardStart = 1767225600;
		/// <summary>
		/// Seconds in a week, 604800.
		/// </summary>
		const int Week = 7 * 86400;

		/// <summary>
		/// The tests compare this name with the state classes' names.
		/// </summary>
		static string State()
		{
			return StateMachineManager.GetStateName(EventId);
		}

		/// <summary>
		/// Runs 40 frames after loading, then closes every open dialog, so the farm starts with
		/// none open.
		/// </summary>
		static SVGameManager BootPastWelcome()
		{
			SVGameManager game = Boot();
			EngineLoop.RunFrames(40);
			SVUIManager.Instance.CloseAllDialogs();
			return game;
		}

		/// <summary>
		/// Puts the server's clock ten days behind the device's, so the week the player starts has
		/// ended three days ago on the device's clock, reaches the event's level and plays its intro by its tap.
		/// </summary>
		static WeeklyChallengeEventV2Manager.EventContext StartWeek(SVGameManager game)
		{
			game.Server.TimeOffsetSeconds = -10 * 86400;
			// A change to the player's xp is what moves the event out of ActiveForMe and into its
			// tutorial state, checked next.
			SVEngineNotifications.RaiseResourceChanged("player", SVLevelManager.XpItemId, 10, 10);
			EngineLoop.RunFrames(2);
			Assert.Equal("WeeklyChallengeEventV2TutorialState", State());
			TapMessage("The Weekly Rally has begun! Earn its points this week to reach its rewards.");
			Assert.Equal("WeeklyChallengeEventV2ActiveState", State());
			return WeeklyChallengeEventV2Manager.Instance.WeeklyContext;
		}

		/// <summary>Two rivals score 500 and 150 in the week's tournament, the player 250.</summary>
		static void PlayWeek(SVGameManager game)
		{
			// Whole weeks since BoardStart; for example a server time of BoardStart plus three
			// weeks and 100 seconds gives period 3. The rivals are posted under that period so
			// they share the player's board.
			long period = (game.Server.Now - BoardStart) / Week;
			game.Server.Leaderboards.Post("wc_tournament", period, "rival_1", 500);
			game.Server.Leaderboards.Post("wc_tournament", period, "rival_2", 150);
			InventoryHelper.Currency.Add("wc_points", 250, "test");
			EngineLoop.RunFrames(200);
			Assert.Equal("WeeklyChallengeEventV2RewardState", State());
		}

		[Fact]
		public void AWeekOfTheChallengeSetsItsThresholdsScoresTheTournamentAndPaysItsRewardsOnceThenTheNextWeekStarts()
		{
			SVGameManager game = BootPastWelcome();
			Assert.Equal("WeeklyChallengeEventV2ActiveForMeState", State());
			WeeklyChallengeEventV2Manager.EventContext context = StartWeek(game);
			// Zero-based tiers: a score reaches tier i once it meets the i-th threshold.
			Assert.Equal(new[] { 100, 200, 400 }, context.GetRewardThresholdFromSaveData);
			long firstWeek = context.ChallengeStartTimestamp;
			int coins = InventoryHelper.Currency.GetCount("coins");
			int cash = InventoryHelper.Currency.GetCount("cash");

			PlayWeek(game);
			Assert.Equal(250, context.Tournament.CurrentScore);
			// 250 meets 100 and 200 but not 400, so the tier is 1.
			Assert.Equal(1, context.getTierAttained());
			// The server's clock is put back level with the device's before the rewards are
			// collected.
			game.Server.TimeOffsetSeconds = 0;
			WeeklyChallengeEventV2_RatingRewardViewModel rating = SVUIManager.Instance.GetOpenDialogByType<WeeklyChallengeEventV2_RatingRewardViewModel>();
			UICamera.Notify(rating.transform.Find("CollectButton").gameObject, "OnClick", null);
			EngineLoop.RunFrames(60);
			// Collection is asked for a second time, directly; the totals checked below are those
			// of a single payout.
			WeeklyChallengeEventV2Manager.Instance.CollectRatingRewards();
			EngineLoop.RunFrames(60);

			Assert.Equal(coins + 50 + 100, InventoryHelper.Currency.GetCount("coins"));
			Assert.Equal(cash + 20, InventoryHelper.Currency.GetCount("cash"));
			Assert.Equal(2, InventoryHelper.Currency.GetCount("egg"));
			Assert.Equal("wc_league_silver", LeaderboardManager.Instance.CurrentLeagueId);
			Assert.Equal("WeeklyChallengeEventV2ActiveState", State());
			Assert.Equal(1, context.TotalCompletions);
			// The next week has started, later than the first.
			Assert.True(context.ChallengeStartTimestamp > firstWeek);
			// Starting the new week sets the week's points back to zero.
			Assert.Equal(0, InventoryHelper.Currency.GetCount("wc_points"));
			Assert.Equal(250, context.History.MaxScore);
			Assert.Equal(1, context.History.SilverTier);
		}

		/// <summary>The player plants the wheat fields with their recipe tool, waits for them and harvests them with the harvest tool.</summary>
		static void GrowAndHarvestWheat()
		{
			MillStage[] fields = FarmBoardTests.Mills("wheat_field");
			Vector2 at = FarmBoardTests.ScreenPointOf(fields[0].gameObject);
			FarmBoardTests.Tap(at);
			// The recipe window that the tap opened is the planting tool dragged below.
			GameObject tool = UnityEngine.Object.FindObjectOfType<MillRecipeWindow>().gameObject;
			// Drag: a touch begins on the first field, the tool is pressed, the touch moves 5
			// pixels right of each field's centre, then the tool and touch are released.
			FarmBoardTests.Touch(at, TouchPhase.Began);
			UICamera.Notify(tool, "OnPress", true);
			foreach (MillStage field in fields)
			{
				FarmBoardTests.Touch(FarmBoardTests.ScreenPointOf(field.gameObject) + new Vector2(5f, 0f), TouchPhase.Moved);
			}
			UICamera.Notify(tool, "OnPress", false);
			FarmBoardTests.Release();
			// Waits at most 1830 frames for every field to finish growing.
			Assert.True(EngineLoop.RunUntil(() => fields.All(f => f.State == MillStageState.Done), 61 * 30));
			FarmBoardTests.DragTheHarvestTool(fields);
			EngineLoop.RunFrames(2);
		}

		[Fact]
		public void EveryWeekHarvestingTheCropsItsRepeatingQuestAsksForEarnsItsPointsTheTournamentsScoreAndEachTier()
		{
			SVGameManager game = BootPastWelcome();
			WeeklyChallengeEventV2Manager.EventContext context = StartWeek(game);
			// Tapping each grown field harvests it; the harvest earns the 100 points checked next.
			foreach (MillStage field in FarmBoardTests.Mills("wheat_field"))
			{
				FarmBoardTests.Tap(FarmBoardTests.ScreenPointOf(field.gameObject));
			}
			EngineLoop.RunFrames(2);
			Assert.Equal(100, context.Tournament.CurrentScore);
			Assert.Equal(0, context.getTierAttained());

			// The first week has ended on the device's clock; its rewards collected, the second week starts.
			EngineLoop.RunFrames(200);
			Assert.Equal("WeeklyChallengeEventV2RewardState", State());
			game.Server.TimeOffsetSeconds = 0;
			WeeklyChallengeEventV2_RatingRewardViewModel rating = SVUIManager.Instance.GetOpenDialogByType<WeeklyChallengeEventV2_RatingRewardViewModel>();
			UICamera.Notify(rating.transform.Find("CollectButton").gameObject, "OnClick", null);
			EngineLoop.RunFrames(60);
			Assert.Equal("WeeklyChallengeEventV2ActiveState", State());
			Assert.Equal(new[] { 100, 200, 400 }, context.GetRewardThresholdFromSaveData);
			// Each harvest adds 100 points, so scores 100, 200, 300 and 400 give tiers 0, 1, 1 and
			// 2 against thresholds 100, 200 and 400.
			foreach (int tier in new[] { 0, 1, 1, 2 })
			{
				GrowAndHarvestWheat();
				Assert.Equal(tier, context.getTierAttained());
			}
			Assert.Equal(400, context.Tournament.CurrentScore);
		}

		[Fact]
		public void TheEventBoardOpensTheLastWeeksResultAndTheBuffsScreensWithTheTopThreeThePlayersRankTheLeagueChangeAndTheReels()
		{
			SVGameManager game = BootPastWelcome();
			StartWeek(game);
			PlayWeek(game);

			InventoryHelper.Currency.Add("xp", 210, "test");
			SVUIManager.Instance.CloseAllDialogs();
			EngineLoop.RunFrames(1);
			EventV2_GEM_MainViewModel main = EventBoardPlay.OpenEventScreen(EventId);
			var result = main.GetComponentInChildren<WCTournament_LastWeekResultViewModel>();
			// Ordered by score: rival_1 with 500, the player with 250, rival_2 with 150, so the
			// player ranks 2.
			Assert.Equal(new[] { "rival_1", SVGameManager.PlayerIDString, "rival_2" }, result.GetMembers.Select(m => m.PlayerId));
			Assert.Equal(2, result.getLastRank);
			Assert.Equal(250, result.getLastScore);
			Assert.Equal(1, result.getLastLeagueChange);
			Assert.True(result.canSurfaceLeagues);
			Assert.Equal("icon_league_bronze", result.getLastLeagueIcon);
			Assert.Equal("I", result.getLastLeagueNumber);

			// The second tab opens the buffs screen.
			UICamera.Notify(main.GetComponentsInChildren<TabViewModel>()[1].gameObject, "OnClick", null);
			var buffs = main.GetComponentInChildren<WCTournament_BuffsViewModel>();
			Assert.Equal("wc_reel_loot", buffs.GetReels.Single().ProtoData.lootTableId);
			Assert.True(buffs.IsItemFreeSpin("wc_reel_boost"));
			Assert.False(buffs.IsItemFreeSpin("cash"));
		}

		[Fact]
		public void TheChallengesWeekThresholdsAndTournamentResultSurviveARestartAndTheTournamentStillPays()
		{
			SVGameManager game = BootPastWelcome();
			WeeklyChallengeEventV2Manager.EventContext context = StartWeek(game);
			long week = context.ChallengeStartTimestamp;
			PlayWeek(game);
			game.Server.TimeOffsetSeconds = 0;
			// Reset drops the scene and clock, so the boot below loads what was saved.
			EngineLoop.Reset();
			game = BootPastWelcome();

			context = WeeklyChallengeEventV2Manager.Instance.WeeklyContext;
			Assert.Equal("WeeklyChallengeEventV2RewardState", State());
			Assert.Equal(week, context.ChallengeStartTimestamp);
			Assert.Equal(new[] { 100, 200, 400 }, context.GetRewardThresholdFromSaveData);
			// The restored tournament snapshot for timestamp 0 still has the player's member.
			Assert.Equal(1, context.Tournament.Leaderboard.GetLeaderboardSnapshotFromTimestamp(0).GetPlayerMember().Rank);
			game.Server.TimeOffsetSeconds = 0;
			int cash = InventoryHelper.Currency.GetCount("cash");
			game.Server.TimeOffsetSeconds = 0;
			WeeklyChallengeEventV2Manager.Instance.CollectRatingRewards();
			EngineLoop.RunFrames(60);
			Assert.Equal(cash + 20, InventoryHelper.Currency.GetCount("cash"));
			Assert.Equal("WeeklyChallengeEventV2ActiveState", State());
		}

		/// <summary>
		/// The player quits as the ended week's final scores arrive; restored, the week ends at once
		/// and counts one completion however long the reward waits.
		/// </summary>
		[Fact]
		public void AWeekRestoredAfterItsEndWithItsFinalScoresReadEndsOnceAndStopsCheckingIt()
		{
			SVGameManager game = BootPastWelcome();
			WeeklyChallengeEventV2Manager.EventContext context = StartWeek(game);
			InventoryHelper.Currency.Add("wc_points", 250, "test");
			// Waits at most 200 frames until the tournament needs no more final scores, while the
			// state stays Active.
			Assert.True(EngineLoop.RunUntil(() => !context.Tournament.NeedFinalScores(), 200));
			Assert.Equal("WeeklyChallengeEventV2ActiveState", State());
			// Quit before Reset, as when the player leaves the game, so the state is saved at this
			// point.
			EngineLoop.Quit();
			EngineLoop.Reset();
			BootPastWelcome();

			context = WeeklyChallengeEventV2Manager.Instance.WeeklyContext;
			Assert.Equal("WeeklyChallengeEventV2RewardState", State());
			// Further frames must not count the restored week a second time.
			EngineLoop.RunFrames(200);
			Assert.Equal(1, context.TotalCompletions);
		}

		[Fact]
		public void APlayerWhoseVariantHasNoThresholdsIsDisabledAndStaysDisabled()
		{
			// The manager is added while its object is inactive, and the variant is set before any
			// frame runs, so loading reads variant 2, which has no thresholds.
			var boot = new GameObject("Boot");
			boot.SetActive(false);
			SVGameManager game = boot.AddComponent<SVGameManager>();
			boot.SetActive(true);
			game.Server.ExperimentVariants["wc_tuning"] = 2;
			Assert.True(EngineLoop.RunUntil(() => game.GameLoaded, 300));
			EngineLoop.RunFrames(2);
			Assert.Equal("WeeklyChallengeEventV2DisabledState", State());

			// The same xp change that starts the week in the other tests leaves a disabled player
			// disabled.
			SVEngineNotifications.RaiseResourceChanged("player", SVLevelManager.XpItemId, 10, 10);
			EngineLoop.RunFrames(100);
			Assert.Equal("WeeklyChallengeEventV2DisabledState", State());
			EngineLoop.Reset();
			// Disabled also holds after a restart.
			BootPastWelcome();
			Assert.Equal("WeeklyChallengeEventV2DisabledState", State());
		}
	}
}
