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
			var board = new GameObject("Waterfall", typeof(WaterfallLTAViewModel));
			WaterfallLTATouchBehavior touch = board.AddComponent<WaterfallLTATouchBehavior>();
			EngineLoop.RunFrames(1);

			manager.AddLTAToken(40);
			Assert.True(board.GetComponent<WaterfallLTAViewModel>().IsPendingReadyToClaimMilestone);
			Assert.True(touch.OnTouch(new SVTapEvent()));
			Assert.False(board.GetComponent<WaterfallLTAViewModel>().IsPendingReadyToClaimMilestone);
			Assert.Empty(SVUIManager.Instance.GetOpenDialogs());
			touch.OnTouch(new SVTapEvent());
			Assert.Equal("Waterfall_Main", SVUIManager.Instance.GetOpenDialogs().Single().DialogId);

			Run("RenewWaterfallDailyObjectiveAction", "1");
			Assert.Equal("waterfall_daily_wheat", manager.DailyObjectiveName);
			Assert.Equal(10, manager.DailyObjectiveTarget);
			Assert.True(manager.IsMinigameRewardModeActive);
			manager.MiniGameCooldownEndTimestamp = NetStatus.ServerTime + 3600;
			Run("WaterfallResetBubbleShooterCooldown");
			Assert.Equal(0, manager.MiniGameCooldownEndTimestamp);

			manager.AddLTAToken(60);
			Assert.False(manager.CurrentLTAProgress.TryConsumeLTATokensAndActivateBoost());
			board.GetComponent<WaterfallLTAViewModel>().ClaimReadyToClaimMilestone();
			Assert.True(manager.CurrentLTAProgress.TryConsumeLTATokensAndActivateBoost());
			Assert.True(manager.IsBoostActive);
			Assert.Equal(0, manager.LTATokenCount);
			Assert.IsType<WaterfallLTAUpkeepState>(manager.Machine.CurrentState);
			EngineLoop.Quit();
			EngineLoop.Reset();

			Boot();
			manager = WaterfallManager.Instance;
			Assert.IsType<WaterfallLTAUpkeepState>(manager.Machine.CurrentState);
			Assert.True(manager.IsBoostActive);
			Assert.Equal(3, manager.CurrentLTAProgress.CurrentMilestone);
			Assert.Equal(50, manager.CurrentUpkeepProgress.LTATokenTarget);
			Assert.Equal("waterfall_daily_wheat", manager.DailyObjectiveName);
		}

		[Fact]
		public void TheBubbleShooterCellGrantsItsFruitAndItsGoldLoot()
		{
			Boot();
			var splat = new GameObject("Splat");
			new GameObject("Clip", typeof(Animator)).transform.SetParent(splat.transform);
			var minigame = new GameObject("Minigame").AddComponent<WaterfallMinigame1ViewModel>();
			minigame.animator = minigame.gameObject.AddComponent<WaterfallMinigame1Animator>();
			minigame.animator.fruitSplatAnimation = splat;
			minigame.bottomBoundary = new GameObject("Bottom");
			var cell = new GameObject("Cell", typeof(CircleCollider2D)).AddComponent<WaterfallMinigame1CellViewModel>();
			cell.sprite = new GameObject("Sprite");
			cell.debugText = new GameObject("Debug").AddComponent<UILabel>();
			minigame.cells = new[] { cell };
			minigame.currentTemplate = new[] { (int)WaterfallMinigame1CellType.goldReward };
			minigame.Initialize(null, WaterfallManager.Instance.WaterfallData.miniGameData["bubble_shooter"]);
			int fruits = InventoryHelper.Currency.GetCount("Dummy_WaterfallV1_Fruits"), coins = InventoryHelper.Currency.GetCount("coins");

			cell.collidedWithProjectile();
			EngineLoop.RunFrames(1);

			Assert.Equal(fruits + 1, InventoryHelper.Currency.GetCount("Dummy_WaterfallV1_Fruits"));
			Assert.Equal(1, minigame.fruitsCollected);
			Assert.True(EngineLoop.RunUntil(() => InventoryHelper.Currency.GetCount("coins") == coins + 20, 300));
			Assert.Equal(WaterfallMinigame1CellCurrentState.active, cell.currentState);
		}

		[Fact]
		public void TheMainScreenShowsTheLTAsProgressAndMetersTokensIntoItUpToTheMilestoneClaim()
		{
			Boot();
			WaterfallManager manager = WaterfallManager.Instance;
			manager.AddLTAToken(30);
			var screen = new GameObject("Waterfall_Main").AddComponent<WaterfallMainScreenViewModel>();
			screen.MinigameCardGrid = new GameObject("Cards").AddComponent<WaterfallV2MinigameCardGridViewModel>();
			screen.minigameGridController = new GameObject("Grid").AddComponent<WaterfallV2MinigameGridControllerViewModel>();
			screen.ltaDooberOrigin = new GameObject("Origin");
			EngineLoop.RunFrames(1);

			Assert.Equal("30/100", screen.ConstructionMilestoneProgressText);
			Assert.Equal(0.3f, screen.Progress, 3);
			Assert.False(screen.isMoreThanOneMinigameEnabled);
			Assert.Equal("waterfall_daily_wheat", screen.DailyObjectiveTaskName);

			screen.dooberLTAToProgressBar(10, true);
			Assert.True(EngineLoop.RunUntil(() => SVUIManager.Instance.IsDialogTypeOpenOrQueued<WaterfallMilestoneClaimViewModel>(), 600));
			Assert.Equal(40, manager.LTATokenCount);
			Assert.Equal(40, screen.LTATokenCount);
		}
	}
}
