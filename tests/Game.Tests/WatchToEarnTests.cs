using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class WatchToEarnTests : EngineTest
	{
		[Fact]
		public void WatchToEarnSpinsAfterTheVideoGrantsTheDrawnSlotOnceAndCountsTheView()
		{
			Boot();
			RewardWheelManager.Instance.OpenGameBoardWheelDialog();
			RewardWheelModel wheel = RewardWheelManager.Instance.CurrentGameWheel;
			RewardWheelManager.Instance.SpinCurrentGameWheel();
			Assert.Equal(RewardWheelModel.GameState.WATCHVIDEO, wheel.CurrentState);
			UnityAdsBootstrap.UnityAdsPackage.FinishVideo(true);
			Assert.Equal(RewardWheelModel.GameState.SPIN, wheel.CurrentState);

			RewardWheelManager.Instance.SpinCurrentGameWheel();
			Dictionary<string, int> prize = wheel.GetSlotLootRewards(wheel.LastSlotWon).ToDictionary(p => p.Key, p => InventoryHelper.Currency.GetCount(p.Key) + p.Value);
			Assert.True(EngineLoop.RunUntil(() => wheel.CurrentState == RewardWheelModel.GameState.COLLECT, 600));
			RewardWheelManager.Instance.SpinCurrentGameWheel();
			EngineLoop.RunFrames(300);
			Assert.All(prize, p => Assert.Equal(p.Value, InventoryHelper.Currency.GetCount(p.Key)));
			RewardWheelManager.Instance.CollectCurrentGameWheel();
			Assert.Equal(1, wheel.NumViews);
			Assert.Equal(2, wheel.GetViewsAvailable());
			EngineLoop.Quit();
			EngineLoop.Reset();

			Boot();
			RewardWheelManager.Instance.OpenGameBoardWheelDialog();
			Assert.Equal(1, RewardWheelManager.Instance.CurrentGameWheel.NumViews);
			Assert.Equal(RewardWheelModel.GameState.WATCHVIDEO, RewardWheelManager.Instance.CurrentGameWheel.CurrentState);
		}
	}
}
