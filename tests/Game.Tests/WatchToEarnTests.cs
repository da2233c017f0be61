/*
 * Plays the reward wheel behind the game board's watch-to-earn prop. Each of the day's three views
 * needs a finished video before the spinner's collider is enabled, then one flick to spin, a
 * second flick to collect the slot's loot, and a close. After the views run out, the wheel opens
 * in the GETMORESPINS state with no video playing. A second test checks that the branded prop's
 * pick appears when the wheel experiment is set and that it opens the game board wheel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class WatchToEarnTests : EngineTest
	{
		/// <summary>The player flicks the wheel: a press on the spinner, a drag down and the release.</summary>
		static void Flick(GameObject spinner)
		{
			UICamera.Notify(spinner, "OnPress", true);
			UICamera.Notify(spinner, "OnDrag", new Vector2(0f, -300f));
			UICamera.Notify(spinner, "OnPress", false);
		}

		/// <summary>Taps the board's prop; gives the wheel's spinner.</summary>
		static GameObject OpenWheel()
		{
			UICamera.Notify(Object.FindObjectsOfType<WatchToEarnGameBoardProp>().Single().gameObject, "OnClick", null);
			EngineLoop.RunFrames(1);
			return SVUIManager.Instance.GetOpenDialogByType<WatchToEarnSpinner>().gameObject;
		}

		[Fact]
		public void ThePropsWheelPlaysAVideoSpinsAndCollectsOnCloseUntilTheDaysViewsRunOut()
		{
			Boot();
			TapMessage("Welcome to your farm! Plant, harvest and trade to grow it.");
			for (int view = 1; view <= 3; view++)
			{
				GameObject spinner = OpenWheel();
				RewardWheelModel wheel = RewardWheelManager.Instance.CurrentGameWheel;
				Assert.Equal(RewardWheelModel.GameState.WATCHVIDEO, wheel.CurrentState);
				Assert.False(spinner.GetComponent<Collider>().enabled);
				UnityAdsBootstrap.UnityAdsPackage.FinishVideo(true);
				Assert.True(spinner.GetComponent<Collider>().enabled);
				Flick(spinner);
				// The expected totals are taken right after the spin, as each currency's current
				// count plus the won slot's reward, before the collect step grants them.
				Dictionary<string, int> prize = wheel.GetSlotLootRewards(wheel.LastSlotWon).ToDictionary(p => p.Key, p => InventoryHelper.Currency.GetCount(p.Key) + p.Value);
				// Allows up to 600 frames for the spin to reach COLLECT. The second flick and 300
				// frames then grant the prize.
				Assert.True(EngineLoop.RunUntil(() => wheel.CurrentState == RewardWheelModel.GameState.COLLECT, 600));
				Flick(spinner);
				EngineLoop.RunFrames(300);
				Assert.All(prize, p => Assert.Equal(p.Value, InventoryHelper.Currency.GetCount(p.Key)));
				UICamera.Notify(spinner.transform.parent.Find("CloseButton").gameObject, "OnClick", null);
				EngineLoop.RunFrames(1);
				// Each closed round uses up one view, leaving 2, then 1, then 0.
				Assert.Equal(3 - view, wheel.GetViewsAvailable());
			}

			GameObject spent = OpenWheel();
			Assert.Equal(RewardWheelModel.GameState.GETMORESPINS, RewardWheelManager.Instance.CurrentGameWheel.CurrentState);
			Assert.False(spent.GetComponent<Collider>().enabled);
			Assert.Null(UnityAdsBootstrap.UnityAdsPackage.Playing);
		}

		[Fact]
		public void TheBrandedPropShowsItsPickWhenTheWheelsRevampIsOnAndThePickOpensTheWheel()
		{
			// The variant is set on the server before Boot so the load already sees it. The pick
			// that follows the branded prop is then awaited for up to 1000 frames.
			GameServerStandIn.GameServer.Current.ExperimentVariants[RewardWheelManager.Experiment] = 2;
			Boot();
			TapMessage("Welcome to your farm! Plant, harvest and trade to grow it.");
			SVUIFollowTarget pick = null;
			Assert.True(EngineLoop.RunUntil(() => (pick = Object.FindObjectsOfType<SVUIFollowTarget>().SingleOrDefault(p => p.Target.GetComponent<W2EBrandedHudProp>() != null)) != null, 1000));
			Assert.Equal("Unlit/Transparent Masked", pick.GetComponentInChildren<UITexture>().material.shader.name);
			UICamera.Notify(pick.gameObject, "OnClick", null);

			Assert.Equal(RewardWheelModel.WheelType.GAMEBOARD, RewardWheelManager.Instance.CurrentGameWheel.Type);
			Assert.NotNull(SVUIManager.Instance.GetOpenDialogByType<WatchToEarnSpinner>());
		}
	}
}
