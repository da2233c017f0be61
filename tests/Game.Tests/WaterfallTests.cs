/*
 * Drives the waterfall event. Tokens fill milestones on the board, and the claims and the boost
 * move the manager's state machine. Actions run through a one-step action sequence, and a restart
 * keeps the progress. The other two tests go through the UI: from tapping the board object to the
 * minigame, the claim popup and the activate button, and the main screen's progress and token
 * metering.
 */
using System.Linq;
using Game.Waterfall;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class WaterfallTests : EngineTest
	{
		static void Run(string actionType, string param1 = null)
		{
			// Wraps one action in a sequence and runs a single update. The assert requires the
			// action to finish within that update.
			var script = new SVActionSequence("Waterfall", new[] { new SVProtoAction { actionType = actionType, param1 = param1 } });
			script.Update();
			Assert.True(script.IsComplete);
		}

		[Fact]
		public void TheWaterfallFillsItsMilestonesClaimsThemOnceActivatesItsBoostAndKeepsItsProgress()
		{
			Boot();
			WaterfallManager manager = WaterfallManager.Instance;
			Assert.True(manager.IsActive);
			GameObject board = Object.FindObjectsOfType<WaterfallLTAViewModel>().Single().gameObject;
			WaterfallLTATouchBehavior touch = board.GetComponent<WaterfallLTATouchBehavior>();
			EngineLoop.RunFrames(1);
			SVUIManager.Instance.CloseAllDialogs();

			// 40 tokens make a milestone ready. The first tap claims it without opening a dialog,
			// and the second opens Waterfall_Main.
			manager.AddLTAToken(40);
			Assert.True(board.GetComponent<WaterfallLTAViewModel>().IsPendingReadyToClaimMilestone);
			Assert.True(touch.OnTouch(new SVTapEvent()));
			Assert.False(board.GetComponent<WaterfallLTAViewModel>().IsPendingReadyToClaimMilestone);
			Assert.Empty(SVUIManager.Instance.GetOpenDialogs());
			touch.OnTouch(new SVTapEvent());
			Assert.Equal("Waterfall_Main", SVUIManager.Instance.GetOpenDialogs().Single().DialogId);

			// After the renew action with param "1", the daily objective is waterfall_daily_wheat
			// with a target of 10, and minigame reward mode is on.
			Run("RenewWaterfallDailyObjectiveAction", "1");
			Assert.Equal("waterfall_daily_wheat", manager.DailyObjectiveName);
			Assert.Equal(10, manager.DailyObjectiveTarget);
			Assert.True(manager.IsMinigameRewardModeActive);
			// An hour of cooldown is set so that the reset action can be seen bringing it back to
			// 0.
			manager.MiniGameCooldownEndTimestamp = NetStatus.ServerTime + 3600;
			Run("WaterfallResetBubbleShooterCooldown");
			Assert.Equal(0, manager.MiniGameCooldownEndTimestamp);

			// While a milestone is still unclaimed the boost cannot activate. Once it is claimed,
			// activation consumes all tokens and moves the machine to the upkeep state.
			manager.AddLTAToken(60);
			Assert.False(manager.CurrentLTAProgress.TryConsumeLTATokensAndActivateBoost());
			board.GetComponent<WaterfallLTAViewModel>().ClaimReadyToClaimMilestone();
			Assert.True(manager.CurrentLTAProgress.TryConsumeLTATokensAndActivateBoost());
			Assert.True(manager.IsBoostActive);
			Assert.Equal(0, manager.LTATokenCount);
			Assert.IsType<WaterfallLTAUpkeepState>(manager.Machine.CurrentState);
			EngineLoop.Quit();
			EngineLoop.Reset();

			// After a restart, the upkeep state, the boost, milestone 3, an upkeep target of 50
			// and the daily objective are all read back.
			Boot();
			manager = WaterfallManager.Instance;
			Assert.IsType<WaterfallLTAUpkeepState>(manager.Machine.CurrentState);
			Assert.True(manager.IsBoostActive);
			Assert.Equal(3, manager.CurrentLTAProgress.CurrentMilestone);
			Assert.Equal(50, manager.CurrentUpkeepProgress.LTATokenTarget);
			Assert.Equal("waterfall_daily_wheat", manager.DailyObjectiveName);
		}

		static void Tap(Component screen, string button)
		{
			UICamera.Notify(screen.transform.Find(button).gameObject, "OnClick", null);
		}

		[Fact]
		public void TheBoardObjectOpensTheWaterfallWhoseMinigameFillsItsMilestonesClaimedOnceByThePopupAndTheBoostActivatesByItsButton()
		{
			Boot();
			EngineLoop.RunFrames(40);
			SVUIManager.Instance.CloseAllDialogs();
			WaterfallManager manager = WaterfallManager.Instance;
			GameObject board = Object.FindObjectsOfType<WaterfallLTAViewModel>().Single().gameObject;
			HudAndBoardTests.TapBoard(board);
			var main = SVUIManager.Instance.GetOpenDialogByType<WaterfallMainScreenViewModel>();
			// The board starts at 0 of 30 toward the construction milestone.
			Assert.Equal("0/30", main.ConstructionMilestoneProgressText);

			Tap(main, "PlayButton");
			Tap(SVUIManager.Instance.GetOpenDialogByType<WaterfallMinigame1ConversionViewModel>(), "PlayButton");
			var minigame = SVUIManager.Instance.GetOpenDialogByType<WaterfallMinigame1ViewModel>();
			int fruits = InventoryHelper.Currency.GetCount("Dummy_WaterfallV1_Fruits"), coins = InventoryHelper.Currency.GetCount("coins");
			// Seven rounds of hitting every cell bring the tokens to 105, the fruits up by 28 (4 a
			// round) and the coins up by 140 (20 a round). The coins land only after some frames.
			for (int round = 0; round < 7; round++)
			{
				foreach (WaterfallMinigame1CellViewModel cell in minigame.cells)
				{
					cell.collidedWithProjectile();
				}
				EngineLoop.RunFrames(1);
			}
			Assert.Equal(105, manager.LTATokenCount);
			Assert.Equal(fruits + 28, InventoryHelper.Currency.GetCount("Dummy_WaterfallV1_Fruits"));
			Assert.True(EngineLoop.RunUntil(() => InventoryHelper.Currency.GetCount("coins") == coins + 7 * 20, 300));

			// Closing the minigame brings up the claim popup. Tapping Claim twice still leaves
			// each milestone simply Claimed.
			Tap(minigame, "CloseButton");
			Assert.True(EngineLoop.RunUntil(() => SVUIManager.Instance.GetOpenDialogByType<WaterfallMilestoneClaimViewModel>() != null, 150));
			var claim = SVUIManager.Instance.GetOpenDialogByType<WaterfallMilestoneClaimViewModel>();
			Tap(claim, "ClaimButton");
			Tap(claim, "ClaimButton");
			Assert.All(manager.CurrentLTAProgress.MilestoneProgress, m => Assert.Equal(LTAMilestoneClaimStates.Claimed, m.Claimed));
			EngineLoop.RunFrames(1);
			main = SVUIManager.Instance.GetOpenDialogs().Select(d => d.GetComponent<WaterfallMainScreenViewModel>()).Single(m => m != null);

			// Activating the boost spends the tokens from 105 down to 5. After the main screen
			// closes, tapping the board opens Waterfall_BoostActivated instead of the main screen.
			Tap(main, "ActivateButton");
			Assert.True(manager.IsBoostActive);
			Assert.Equal(5, manager.LTATokenCount);
			Tap(main, "CloseButton");
			EngineLoop.RunFrames(30);
			HudAndBoardTests.TapBoard(board);
			Assert.Equal("Waterfall_BoostActivated", SVUIManager.Instance.GetOpenDialogs().Single().DialogId);
		}

		[Fact]
		public void TheMainScreenShowsTheLTAsProgressAndMetersTokensIntoItUpToTheMilestoneClaim()
		{
			Boot();
			EngineLoop.RunFrames(1);
			SVUIManager.Instance.CloseAllDialogs();
			WaterfallManager manager = WaterfallManager.Instance;
			manager.AddLTAToken(20);
			HudAndBoardTests.TapBoard(Object.FindObjectsOfType<WaterfallLTAViewModel>().Single().gameObject);
			var screen = SVUIManager.Instance.GetOpenDialogByType<WaterfallMainScreenViewModel>();

			// 20 tokens show as the text "20/30", while Progress reads 0.2.
			Assert.Equal("20/30", screen.ConstructionMilestoneProgressText);
			Assert.Equal(0.2f, screen.Progress, 3);
			Assert.Equal(3, screen.LTAMilestone1DurationDays);
			Assert.False(screen.isMoreThanOneMinigameEnabled);
			Assert.Equal("waterfall_daily_wheat", screen.DailyObjectiveTaskName);

			// Metering 10 more tokens into the bar brings the count to 30 on both the manager and
			// the screen, and the milestone claim opens or is queued within 600 frames.
			screen.dooberLTAToProgressBar(10, true);
			Assert.True(EngineLoop.RunUntil(() => SVUIManager.Instance.IsDialogTypeOpenOrQueued<WaterfallMilestoneClaimViewModel>(), 600));
			Assert.Equal(30, manager.LTATokenCount);
			Assert.Equal(30, screen.LTATokenCount);
		}
	}
}
