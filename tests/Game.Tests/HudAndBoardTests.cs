/*
 * Boots a new player and checks the HUD and the board by simulated taps: which HUD widgets are
 * shown, which dialog each widget opens, how the Club and cruise-ship widgets move the camera, and
 * which dialogs the board's props open. TapHud closes every dialog first, so the ids it returns
 * come from that one tap alone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class HudAndBoardTests : EngineTest
	{
		/// <summary>A tap on the HUD's widget of that name; gives the dialogs that are open after it.</summary>
		static string[] TapHud(string widget)
		{
			SVUIManager.Instance.CloseAllDialogs();
			EngineLoop.RunFrames(1);
			UICamera.Notify(HUD.getHUDElementByName(widget), "OnClick", null);
			// Waits at most 40 frames; if no dialog opens, the result is ignored and an empty
			// array is returned, which the ElbowGrease check relies on.
			EngineLoop.RunUntil(() => SVUIManager.Instance.AnyOpenDialogs(), 40);
			return SVUIManager.Instance.GetOpenDialogs().Select(d => d.DialogId).ToArray();
		}

		[Fact]
		public void ANewPlayersHudShowsItsWidgetsAndATapOnEachOpensWhatItsCodeOpens()
		{
			Boot();
			Assert.True(EngineLoop.RunUntil(() => SVUIManager.Instance.GetOpenDialogByType<SVGenericMultifunctionDialog>() != null, 60));
			// The welcome message is closed by its first button before the HUD is read.
			UICamera.Notify(SVUIManager.Instance.GetOpenDialogByType<SVGenericMultifunctionDialog>().transform.Find("Button0").gameObject, "OnClick", null);
			GameObject hud = SVUIManager.Instance.CurrentHud;
			// Only active children count, in their sibling order.
			Assert.Equal(
				new[] { "StarterPack", "LandExpansionSale", "SiloBarnUpgrade", "FlashSale", "BoostCollection", "Lighthouse", "Club", "CruiseShip", "LoginSeriesQuest", "RUXRepop", "Settings", "ElbowGrease", "SpeedSeed", "FriendsConnect", "AvatarRepop" },
				Enumerable.Range(0, hud.transform.childCount).Select(i => hud.transform.GetChild(i)).Where(w => w.gameObject.activeSelf).Select(w => w.name));
			Assert.False(HUD.getHUDElementByName("AlertBadge").activeSelf);

			// A layout's button calls the method its onClick names.
			Assert.Equal(new[] { "MOTDCard-LandExpansionsSale" }, TapHud("LandExpansionSale"));
			Assert.Equal(new[] { "BoostCollectionHudMotdViewModel" }, TapHud("BoostCollection"));

			Assert.Equal(new[] { "MotdMainDialog" }, TapHud("StarterPack"));
			Assert.Equal("motd_starterpack", SVUIManager.Instance.GetOpenDialogByType<MotdMainDialog>().GetComponentsInChildren<MonoBehaviour>().OfType<IMotdData>().Single().MotdData.id);
			Assert.Single(TapHud("SpeedSeed"));
			// ElbowGrease opens nothing for a new player; after 10 more xp it opens the MOTD
			// dialog.
			Assert.Empty(TapHud("ElbowGrease"));
			InventoryHelper.Currency.Add("xp", 10, "test");
			Assert.Equal(new[] { "MotdMainDialog" }, TapHud("ElbowGrease"));

			// hudSilo is set beforehand so that the tap's clearing of it shows.
			FarmStorageManager.hudSilo = true;
			TapHud("SiloBarnUpgrade");
			Assert.False(FarmStorageManager.hudSilo);

			// The club button pans the camera to the beach club, then opens the club (or its lock).
			Assert.Single(TapHud("Club"));
			Assert.Equal(AllianceManager.GetBeachClubGO().transform.position.x, Camera.main.transform.position.x);
			TapHud("CruiseShip");
			// The cruise-ship widget pans the camera on x to the dock's view model.
			Assert.Equal(Object.FindObjectsOfType<CruiseShipGameboardViewModel>().Single().transform.position.x, Camera.main.transform.position.x);
		}

		[Fact]
		public void ASecondTapOnTheClubButtonDuringItsPanOpensNothingMore()
		{
			Boot();
			TapMessage("Welcome to your farm! Plant, harvest and trade to grow it.");
			UICamera.Notify(HUD.getHUDElementByName("Club"), "OnClick", null);
			// The second tap comes two frames into the pan; after 40 more frames only one dialog
			// is open.
			EngineLoop.RunFrames(2);
			UICamera.Notify(HUD.getHUDElementByName("Club"), "OnClick", null);
			EngineLoop.RunFrames(40);
			Assert.Single(SVUIManager.Instance.GetOpenDialogs());
		}

		/// <summary>A finger goes down on the board object and, a frame later, up.</summary>
		internal static void TapBoard(GameObject target)
		{
			FarmBoardTests.Tap(FarmBoardTests.ScreenPointOf(target));
		}

		[Fact]
		public void ANewFarmHasTheFeaturesBoardObjectsAndATapOnAPropOpensItsFeature()
		{
			Boot();
			SVUIManager.Instance.CloseAllDialogs();
			// A new farm has three visitor spawn nodes and one dock with its ship.
			Assert.Equal(3, Object.FindObjectsOfType<VisitorSpawnNode>().Length);
			Assert.Equal("Dock_Tropic(Clone)", Object.FindObjectsOfType<CruiseShipGameboardViewModel>().Single().name);
			Assert.NotNull(GameObject.Find("Ship_Tropic(Clone)"));

			// The waterfall prop is hit by a touch on its screen point; the next two props get an
			// OnClick directly.
			TapBoard(Object.FindObjectsOfType<Game.Waterfall.WaterfallLTAViewModel>().Single().gameObject);
			Assert.Equal("Waterfall_Main", SVUIManager.Instance.GetOpenDialogs().Single().DialogId);
			SVUIManager.Instance.CloseAllDialogs();

			UICamera.Notify(Object.FindObjectsOfType<DailyLoginBonusGameboardProp>().Single().gameObject, "OnClick", null);
			Assert.Equal("DailyLoginBonus_Calendar", SVUIManager.Instance.GetOpenDialogs().Single().DialogId);
			SVUIManager.Instance.CloseAllDialogs();

			UICamera.Notify(Object.FindObjectsOfType<WatchToEarnGameBoardProp>().Single().gameObject, "OnClick", null);
			// The watch-to-earn prop both makes the game-board wheel current and opens its dialog.
			Assert.Equal(RewardWheelModel.WheelType.GAMEBOARD, RewardWheelManager.Instance.CurrentGameWheel.Type);
			Assert.Equal("WatchToEarn_Wheel", SVUIManager.Instance.GetOpenDialogs().Single().DialogId);
		}
	}
}
