/*
 * Checks that the farm is restored as it was left after a restart, and that a full silo blocks
 * harvesting until it is upgraded. The restart test builds up a farm state with the board helpers
 * and records the fields' states and the feed count. It then quits, resets and boots again before
 * comparing them. The storage test fills the silo to capacity and drives its upgrade dialog.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.FarmBoardTests;

namespace Game.Tests
{
	public class FarmSaveAndStorageTests : EngineTest
	{
		/// <summary>A tap on the object opens its tool, which is dragged onto it.</summary>
		static void DragItsToolOnto<TWindow>(GameObject target) where TWindow : Component
		{
			// The gesture is the same as the other tool drags: a tap opens the TWindow tool, which
			// is pressed, moved 5 pixels and released before the finger lifts.
			Vector2 at = ScreenPointOf(target);
			Tap(at);
			GameObject tool = Object.FindObjectOfType<TWindow>().gameObject;
			Touch(at, TouchPhase.Began);
			UICamera.Notify(tool, "OnPress", true);
			Touch(at + new Vector2(5f, 0f), TouchPhase.Moved);
			UICamera.Notify(tool, "OnPress", false);
			Release();
		}

		[Theory]
		[InlineData("")]
		[InlineData("de-DE")]
		public void TheFarmIsAsItWasLeftAfterARestartWithTheMillStillProducing(string culture)
		{
			// An empty name gives the invariant culture; German writes numbers with a decimal
			// comma, so the restart is also checked under a different number format.
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo(culture);
			Boot();
			TapMessage("Welcome to your farm! Plant, harvest and trade to grow it.");
			InventoryHelper.Currency.Add("pickaxe", 1, "test");
			DragItsToolOnto<ObstacleClearWindow>(Entity<RemovableObstacle>());
			EngineLoop.RunFrames(60);
			foreach (MillStage field in Mills("wheat_field"))
			{
				Tap(ScreenPointOf(field.gameObject));
			}
			MillStage mill = Mills("feed_mill").Single();
			DragItsToolOnto<MillRecipeWindow>(mill.gameObject);
			Assert.Equal(MillStageState.Active, mill.State);
			// The fields' states are recorded so they can be compared after the reboot.
			MillStageState[] fields = Mills("wheat_field").Select(f => f.State).ToArray();
			Assert.DoesNotContain(MillStageState.Done, fields);
			int feed = InventoryHelper.Currency.GetCount("chicken_feed");

			EngineLoop.Quit();
			EngineLoop.Reset();
			Boot();

			Assert.Empty(Object.FindObjectsOfType<RemovableObstacle>());
			Assert.Equal(fields, Mills("wheat_field").Select(f => f.State).ToArray());
			mill = Mills("feed_mill").Single();
			Assert.Equal(MillStageState.Active, mill.State);
			// The mill must finish within 31 × 30 frames after the reboot, then pay one more
			// chicken feed when tapped.
			Assert.True(EngineLoop.RunUntil(() => mill.State == MillStageState.Done, 31 * 30));
			Tap(ScreenPointOf(mill.gameObject));
			Assert.Equal(feed + 1, InventoryHelper.Currency.GetCount("chicken_feed"));
		}

		[Fact]
		public void HarvestingIntoAFullSiloOpensItsUpgradeDialogWhoseButtonUpgradesWhenThePlayerCanPay()
		{
			Boot();
			FarmStorageManager storage = FarmStorageManager.Instance;
			// This adds exactly the free room, capacity minus used, so the silo is full.
			InventoryHelper.Currency.Add("wheat", storage.GetCapacity(FarmStorageType.Silo) - storage.GetUsed(FarmStorageType.Silo), "test");
			int wheat = InventoryHelper.Currency.GetCount("wheat");
			MillStage field = Mills("wheat_field")[0];

			Tap(ScreenPointOf(field.gameObject));

			Assert.Equal(MillStageState.Done, field.State);
			// The field stays Done and no wheat is added, because the silo is full.
			Assert.Equal(wheat, InventoryHelper.Currency.GetCount("wheat"));
			StorageUpgradeDialog dialog = SVUIManager.Instance.GetOpenDialogByType<StorageUpgradeDialog>();
			Assert.Equal("StorageUpgrade_Silo", dialog.GetComponent<SVDialog>().DialogId);
			GameObject upgrade = dialog.transform.Find("UpgradeButton").gameObject;
			// With all coins removed, the first click is expected to leave the silo at level 1.
			// After 100 coins are added, the second click upgrades it to level 2 and spends all
			// 100.
			InventoryHelper.Currency.Remove("coins", InventoryHelper.Currency.GetCount("coins"), "test");
			UICamera.Notify(upgrade, "OnClick", null);
			Assert.Equal(1, storage.GetLevel(FarmStorageType.Silo));
			InventoryHelper.Currency.Add("coins", 100, "test");
			UICamera.Notify(upgrade, "OnClick", null);
			EngineLoop.RunFrames(1);

			Assert.Equal(2, storage.GetLevel(FarmStorageType.Silo));
			Assert.Equal(0, InventoryHelper.Currency.GetCount("coins"));
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<StorageUpgradeDialog>());
			Tap(ScreenPointOf(field.gameObject));
			// With the bigger silo, the same field harvests and adds one wheat.
			Assert.Equal(wheat + 1, InventoryHelper.Currency.GetCount("wheat"));
		}
	}
}
