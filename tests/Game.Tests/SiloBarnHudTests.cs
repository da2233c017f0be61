/*
 * Boots the game with an upgrade-pack experiment variant set and checks the silo/barn upgrade HUD
 * element across its states. An egg overflow opens the upgrade dialog and shows the element as a
 * barn upgrade. Recording a purchase hides the element again, and a later barn upgrade still
 * succeeds and leaves the barn HUD flag off.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SiloBarnHudTests : EngineTest
	{
		[Fact]
		public void SiloBarnUpgradePackHud()
		{
			var game = new GameObject("Boot").AddComponent<SVGameManager>();
			game.Server.ExperimentVariants["tt_upgradepack_np"] = 1;
			Assert.True(EngineLoop.RunUntil(() => game.GameLoaded, 300));
			var hud = HUD.getHUDElementByName("SiloBarnUpgrade").GetComponent<SiloBarnHudViewModel>();
			Assert.False(hud.isActive);

			// The dialog receives whatever the overflow check returns for 100 eggs; the next
			// asserts show that eggs count against the barn.
			FarmStorageManager.ShowUpgradeDialog(FarmStorageManager.Instance.CheckForOverflow(new Dictionary<string, int> { { "egg", 100 } }));
			Assert.True(hud.isActive);
			Assert.Equal("Barn", hud.SiloOrBarn);
			PlayerPurchaseTracker.Instance.RecordTransaction("order_1");
			Assert.False(hud.isActive);

			Assert.True(FarmStorageManager.Instance.Upgrade(FarmStorageType.Barn));
			Assert.False(FarmStorageManager.hudBarn);
		}
	}
}
