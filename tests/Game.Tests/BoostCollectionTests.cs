/*
 * Tests the boost collection quest: it becomes active once the player gains XP, boost points fill
 * reward slots, the HUD shows the boosted time, and an action opens its tab. The second test
 * checks that the points survive a restart.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BoostCollectionTests : EngineTest
	{
		[Fact]
		public void TheBoostCollectionQuestFillsARewardSlotTheHudShowsTheBoostedTimeAndTheActionOpensItsTab()
		{
			Boot();
			Assert.False(SVQuestManager.isQuestActive("Boost_Collection_Series_01"));
			InventoryHelper.Currency.Add("xp", 10, "test");
			// Ten XP activates the quest that was inactive at boot.
			Assert.True(SVQuestManager.isQuestActive("Boost_Collection_Series_01"));

			BoostCollectionManager manager = BoostCollectionManager.Instance;
			InventoryHelper.Currency.Add("boost_points", 4, "test");
			Assert.Equal(0.4f, manager.normalizedPointsCollected);
			// Four points read as 0.4. The 6 more bring the total to 10, which fills the first
			// slot with Bronze and leaves the second empty.
			InventoryHelper.Currency.Add("boost_points", 6, "test");
			EngineLoop.RunFrames(1);
			Assert.Equal(BoostCollectionManager.BoostCollectionRewardTypes.Bronze, manager.collectedRewards[0].type);
			Assert.Null(manager.collectedRewards[1]);

			manager.timestampBoostedTill = SVTime.CurrentUnix() + 3600;
			GameObject button = HUD.getHUDElementByName("BoostCollection");
			var hud = button.GetComponent<BoostCollectionHUDViewModel>();
			EngineLoop.RunFrames(1);
			Assert.True(hud.ShouldShowIcon);
			// The boost ends 3600 seconds from now, and the range allows up to ten seconds to pass
			// before the HUD and its MOTD dialog read it.
			Assert.InRange(hud.TimeUntilExpiration, 3590f, 3600f);
			UICamera.Notify(button, "OnClick", null);
			Assert.InRange(SVUIManager.Instance.GetOpenDialogByType<BoostCollectionHudMotdViewModel>().TimeUntilExpiration, 3590f, 3600f);

			SVUIManager.Instance.CloseAllDialogs();
			var script = new SVActionSequence("BoostCollection", new[] { new SVProtoAction { actionType = "OpenBoostCollectionAction" } });
			script.Update();
			EngineLoop.RunFrames(1);
			// IsComplete is checked after a second Update, following the frame in which the
			// community dialog opened on the BoostCollection tab.
			script.Update();
			Assert.True(script.IsComplete);
			Assert.Equal("BoostCollection", SVUIManager.Instance.GetOpenDialogByType<CommunityDialog>().SelectedTab);
		}

		[Fact]
		public void AfterARestartTheBoostCollectionQuestKeepsItsPointsAndStillFillsARewardSlot()
		{
			Boot();
			InventoryHelper.Currency.Add("xp", 10, "test");
			InventoryHelper.Currency.Add("boost_points", 4, "test");
			// After quitting, resetting and booting again, the 4 points come back as 0.4, and 6
			// more still fill the Bronze slot.
			EngineLoop.Quit();
			EngineLoop.Reset();
			Boot();

			BoostCollectionManager manager = BoostCollectionManager.Instance;
			Assert.Equal(0.4f, manager.normalizedPointsCollected);
			InventoryHelper.Currency.Add("boost_points", 6, "test");
			EngineLoop.RunFrames(1);
			Assert.Equal(BoostCollectionManager.BoostCollectionRewardTypes.Bronze, manager.collectedRewards[0].type);
		}
	}
}
