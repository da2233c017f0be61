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

		[Fact]
		public void ThePropOpensTheWheelWhichSpinsAfterTheVideoGrantsTheDrawnSlotOnceAndCountsTheView()
		{
			Boot();
			SVUIManager.Instance.CloseAllDialogs();
			UICamera.Notify(Object.FindObjectsOfType<WatchToEarnGameBoardProp>().Single().gameObject, "OnClick", null);
			EngineLoop.RunFrames(1);
			GameObject spinner = SVUIManager.Instance.GetOpenDialogByType<WatchToEarnSpinner>().gameObject;
			RewardWheelModel wheel = RewardWheelManager.Instance.CurrentGameWheel;
			Assert.Equal(RewardWheelModel.GameState.WATCHVIDEO, wheel.CurrentState);
			UnityAdsBootstrap.UnityAdsPackage.FinishVideo(true);
			Assert.Equal(RewardWheelModel.GameState.SPIN, wheel.CurrentState);

			Flick(spinner);
			Dictionary<string, int> prize = wheel.GetSlotLootRewards(wheel.LastSlotWon).ToDictionary(p => p.Key, p => InventoryHelper.Currency.GetCount(p.Key) + p.Value);
			Assert.NotEqual(0f, spinner.transform.parent.Find("Wheel").GetComponent<Rigidbody2D>().angularVelocity);
			Assert.True(EngineLoop.RunUntil(() => wheel.CurrentState == RewardWheelModel.GameState.COLLECT, 600));
			Flick(spinner);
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

		[Fact]
		public void TheBrandedPropShowsItsPickWhenTheWheelsRevampIsOnAndThePickOpensTheWheel()
		{
			var game = new GameObject("Boot").AddComponent<SVGameManager>();
			game.Server.ExperimentVariants[RewardWheelManager.Experiment] = 2;
			Assert.True(EngineLoop.RunUntil(() => game.GameLoaded, 300));
			var pickPrefab = new GameObject("pick");
			pickPrefab.AddComponent<SVGuitarPick>();
			var prop = new GameObject("W2EProp").AddComponent<W2EBrandedHudProp>();
			prop.OfferImagePrefab = pickPrefab.AddComponent<SVUIFollowTarget>();
			prop.vfxReady = new GameObject("vfx");
			prop.onClickProp = prop.gameObject.AddComponent<WatchToEarnGameBoardProp>();
			EngineLoop.RunFrames(1);
			Assert.False(prop.gameObject.activeSelf);

			prop.gameObject.SetActive(true);
			// The start's own dialogs are closed as they open: an open dialog takes the pick away.
			Assert.True(EngineLoop.RunUntil(() => { SVUIManager.Instance.CloseAllDialogs(); return Object.FindObjectsOfType<SVUIFollowTarget>().Any(p => p.Target == prop.transform); }, 1000));
			SVUIFollowTarget pick = Object.FindObjectsOfType<SVUIFollowTarget>().Single(p => p.Target == prop.transform);
			Assert.Equal("Unlit/Transparent Masked", pick.GetComponentInChildren<UITexture>().material.shader.name);
			UICamera.Notify(pick.gameObject, "OnClick", null);

			Assert.Equal(RewardWheelModel.WheelType.GAMEBOARD, RewardWheelManager.Instance.CurrentGameWheel.Type);
		}
	}
}
