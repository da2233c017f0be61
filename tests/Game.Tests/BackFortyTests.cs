/*
 * Tests the Back Forty flow, where goods that another farm sends through the server's WebFarm wait
 * until the player collects them. A send makes the client show a goods-waiting dialog. Tapping a
 * cell in the Back Forty dialog moves the goods into the inventory and clears them on the server.
 * When the goods don't fit, the inventory-full dialog offers to sell them for coins or to upgrade
 * the barn, after which the same cell collects.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BackFortyTests : EngineTest
	{
		[Fact]
		public void BackForty()
		{
			SVGameManager game = Boot();
			game.Server.WebFarm.Send(SVGameManager.PlayerIDString, "Rosie", "egg", 10);
			// Waits, within a bound of 400, for the client to notice the server's package and open
			// its waiting dialog; the sender's name appears in its text.
			Assert.True(EngineLoop.RunUntil(() => SVUIManager.Instance.GetOpenDialogByType<BackFortyGoodsWaitingDialog>() != null, 400));
			EngineLoop.RunFrames(1);
			Assert.Contains("Rosie", SVUIManager.Instance.GetOpenDialogByType<BackFortyGoodsWaitingDialog>().descriptionLabel.text);
			SVUIManager.Instance.CloseAllDialogs();

			BackFortyManager.Instance.ShowDialog();
			// Two frames let the Back Forty dialog build its cells, and Cell0 holds the one
			// package.
			EngineLoop.RunFrames(2);
			var back = SVUIManager.Instance.GetOpenDialogByType<BackFortyDialog>();
			UICamera.Notify(back.transform.Find("Cell0").gameObject, "OnClick", null);
			// Collecting the 10 eggs leaves nothing waiting on the server.
			Assert.Equal(10, InventoryHelper.Currency.GetCount("egg"));
			Assert.Empty(game.Server.WebFarm.Waiting(SVGameManager.PlayerIDString));

			game.Server.WebFarm.Send(SVGameManager.PlayerIDString, "Rosie", "egg", 30);
			// With 30 more eggs sent, two taps leave the count at 10, so the eggs don't fit and
			// the inventory-full dialog opens after two frames instead.
			UICamera.Notify(back.transform.Find("Cell0").gameObject, "OnClick", null);
			UICamera.Notify(back.transform.Find("Cell0").gameObject, "OnClick", null);
			Assert.Equal(10, InventoryHelper.Currency.GetCount("egg"));
			EngineLoop.RunFrames(2);
			var full = SVUIManager.Instance.GetOpenDialogByType<BackFortyInventoryFullDialog>();
			// The full dialog prices the eggs at 150. Selling adds exactly that to the coins and
			// clears the package both on the server and in the manager.
			Assert.Equal("150", full.priceText.text);
			int coins = InventoryHelper.Currency.GetCount("coins");
			UICamera.Notify(full.transform.Find("SellButton").gameObject, "OnClick", null);
			Assert.Equal(coins + 150, InventoryHelper.Currency.GetCount("coins"));
			Assert.Empty(game.Server.WebFarm.Waiting(SVGameManager.PlayerIDString));
			Assert.Empty(BackFortyManager.Instance.WaitingPackages);
		}

		[Fact]
		public void TheFullBarnsUpgradeButtonOpensTheBarnWhoseUpgradeMakesRoomForTheGoods()
		{
			SVGameManager game = Boot();
			// Starting from 20 eggs, the 10 sent don't fit, so the first tap on the cell opens the
			// inventory-full dialog.
			InventoryHelper.Currency.Add("egg", 20, "test");
			game.Server.WebFarm.Send(SVGameManager.PlayerIDString, "Rosie", "egg", 10);
			Assert.True(EngineLoop.RunUntil(() => BackFortyManager.Instance.WaitingPackages.Count == 1, 400));
			BackFortyManager.Instance.ShowDialog();
			EngineLoop.RunFrames(2);
			GameObject cell = SVUIManager.Instance.GetOpenDialogByType<BackFortyDialog>().transform.Find("Cell0").gameObject;
			UICamera.Notify(cell, "OnClick", null);
			EngineLoop.RunFrames(2);

			var full = SVUIManager.Instance.GetOpenDialogByType<BackFortyInventoryFullDialog>();
			UICamera.Notify(full.transform.Find("UpgradeButton").gameObject, "OnClick", null);
			StorageUpgradeDialog barn = SVUIManager.Instance.GetOpenDialogByType<StorageUpgradeDialog>();
			// The dialog id shows that the upgrade button opened the barn rather than another
			// storage.
			Assert.Equal("Barn-New", barn.GetComponent<SVDialog>().DialogId);
			UICamera.Notify(barn.transform.Find("UpgradeButton").gameObject, "OnClick", null);
			// After the barn reaches level 2, the same cell collects: 20 + 10 = 30 eggs.
			UICamera.Notify(cell, "OnClick", null);

			Assert.Equal(2, FarmStorageManager.Instance.GetLevel(FarmStorageType.Barn));
			Assert.Equal(30, InventoryHelper.Currency.GetCount("egg"));
		}
	}
}
