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
	}
}
