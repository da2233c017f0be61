/*
 * Covers the first-time flow and several HUD and dialog behaviours on a booted game: the terms
 * dialog and how it is accepted, and the Elbow Grease and Speed Seed buttons. It also covers the
 * settings button hiding behind the market, the back key, and a bound tab control with a paged
 * streaming scroll panel. Two nested types supply a view model's tabs and a panel that serves the
 * numbers 0 to 6 in pages.
 */
using System.Collections.Generic;
using System.Linq;
using FeatureTOS;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TutorialAndUITests : EngineTest
	{
		[Fact]
		public void ANewPlayerSeesTheTermsWhichOnlyTheAcceptButtonAcceptsAndARestartDoesNotShowThemAgain()
		{
			// An object named with the "__STP::" prefix is recorded as the object that spawned the
			// flow. Accepting the terms destroys it and leaves objectThatSpawned as "Hut".
			var hut = new GameObject("__STP::Hut");
			FTUEManager.objectThatSpawned = hut.name;
			Boot(false);
			EngineLoop.RunFrames(3);
			var dialog = SVUIManager.Instance.GetOpenDialogByType<TOSFirstTimeDialog>();
			Assert.NotNull(dialog);
			Assert.True(FTUEManager.IsFTUEActive());

			// Escape does not dismiss the terms: the dialog stays open, no version is acked and
			// quest_tos stays incomplete.
			Input.PressKey(KeyCode.Escape);
			EngineLoop.RunFrames(3);
			Assert.NotNull(SVUIManager.Instance.GetOpenDialogByType<TOSFirstTimeDialog>());
			Assert.Equal(0, TOSDialog.highestAckedVersion);
			Assert.False(SVQuestManager.isQuestCompleted("quest_tos"));

			// Button0 accepts the terms. It acks version 1, completes quest_tos and ends the FTUE.
			UICamera.Notify(dialog.transform.Find("Button0").gameObject, "OnClick", null);
			EngineLoop.RunFrames(3);
			Assert.Equal(1, TOSDialog.highestAckedVersion);
			Assert.True(SVQuestManager.isQuestCompleted("quest_tos"));
			Assert.False(FTUEManager.IsFTUEActive());
			Assert.True(hut == null);
			Assert.Equal("Hut", FTUEManager.objectThatSpawned);
			EngineLoop.Quit();
			EngineLoop.Reset();

			// After a restart the acked version is read back and the dialog does not open again.
			Boot();
			EngineLoop.RunFrames(3);
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<TOSFirstTimeDialog>());
			Assert.Equal(1, TOSDialog.highestAckedVersion);
		}
			[Fact]
		public void TheElbowGreaseAndSpeedSeedButtonsOpenTheirCardDialogIntroOrSocialCenter()
		{
			SVGameManager game = Boot();
			GameObject elbowGrease = HUD.getHUDElementByName("ElbowGrease");
			// With no xp the button opens nothing. After 10 xp it opens exactly one main dialog
			// holding a single ElbowGrease card.
			UICamera.Notify(elbowGrease, "OnClick", null);
			Assert.False(SVUIManager.Instance.AnyOpenDialogs());

			InventoryHelper.Currency.Add("xp", 10, "test");
			UICamera.Notify(elbowGrease, "OnClick", null);
			Assert.Equal(MotdCardType.ElbowGrease, SVUIManager.Instance.GetOpenDialogByType<MotdMainDialog>().Cards.Single().MotdData.cardType);
			Assert.Single(SVUIManager.Instance.GetOpenDialogs());
			SVUIManager.Instance.CloseAllDialogs();

			GameObject speedSeed = HUD.getHUDElementByName("SpeedSeed");
			// Offline, Speed Seed shows one toast instead of a dialog. Online, it opens the intro
			// dialog.
			game.Server.Online = false;
			UICamera.Notify(speedSeed, "OnClick", null);
			Assert.Single(SVToaster.Shown);
			Assert.False(SVUIManager.Instance.AnyOpenDialogs());

			game.Server.Online = true;
			UICamera.Notify(speedSeed, "OnClick", null);
			EngineLoop.RunFrames(1);
			Assert.NotNull(SVUIManager.Instance.GetOpenDialogByType<SpeedSeedIntroDialog>());
			SVUIManager.Instance.CloseAllDialogs();

			// Once the player has a linked account and a friend at level 7, Speed Seed opens the
			// social center on its "sunshine" view instead of the intro, and the view shows that
			// friend's level.
			game.Server.Social.SetPlayer(new GameServerStandIn.PlayerProfile { Id = "42", Name = "Ann", Level = 7 });
			game.Server.Social.MakeFriends(SVGameManager.PlayerIDString, "42");
			game.Server.Social.LinkAccount(SVGameManager.PlayerIDString, (int)Wellezo.Core.Util.Snid.WellezoWithFriends, "acct");
			SocialManager.Instance.Connect(Wellezo.Core.Util.Snid.WellezoWithFriends);
			UICamera.Notify(speedSeed, "OnClick", null);
			EngineLoop.RunFrames(1);
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<SpeedSeedIntroDialog>());
			var socialCenter = SVUIManager.Instance.GetOpenDialogByType<SocialCenterDialog>();
			Assert.Equal("sunshine", socialCenter.View);
			Assert.Equal(new[] { 7 }, socialCenter.GetComponentsInChildren<FriendProfileImageViewModel>().Select(cell => cell.getLevel));
		}
			[Fact]
		public void TheSettingsButtonHidesWhileTheMarketIsOpen()
		{
			Boot();
			GameObject settings = HUD.getHUDElementByName("Settings");
			Collider collider = settings.GetComponent<Collider>();

			Market.OpenDialog("Silo_01");
			Assert.False(settings.activeSelf);
			// The collider is switched off while the market is open, so the test can show that
			// closing the market turns it back on as well as showing the button.
			collider.enabled = false;

			SVUIManager.Instance.GetOpenDialogByType<Market>().GetComponent<SVDialog>().CloseDialog();
			Assert.True(settings.activeSelf);
			Assert.True(collider.enabled);
		}
			[Fact]
		public void TheBackKeyClosesTheNewestDialogUnlessItsHandlerRefusesIt()
		{
			Boot();
			Market.OpenDialog("Silo_01");
			var reward = SVUIManager.Instance.OpenCustomDialog<Connect4EventV2_RewardViewModel>();

			// Escape goes to the newest dialog, the reward. Its handler refuses with a toast, so
			// both dialogs stay open. Once the reward is closed, Escape closes the market.
			Input.PressKey(KeyCode.Escape);
			EngineLoop.RunFrames(1);
			Assert.Equal(2, SVUIManager.Instance.GetOpenDialogs().Count());
			Assert.Equal("Collect your reward first!", SVToaster.Shown.Single().GetComponentInChildren<UILabel>().text);

			reward.GetComponent<SVDialog>().CloseDialog();
			Input.PressKey(KeyCode.Escape);
			EngineLoop.RunFrames(1);
			Assert.False(SVUIManager.Instance.AnyOpenDialogs());
		}
			/// <summary>
			/// Supplies two tabs whose contentName values match the child objects the binder
			/// switches between.
			/// </summary>
			class TabsViewModel : ViewModelBase
		{
			public ProtoTabContent[] getTabs
			{
				get { return new[] { new ProtoTabContent { title = "Friends", contentName = "FriendsList" }, new ProtoTabContent { title = "Clubs", contentName = "ClubsList" } }; }
			}
		}

		/// <summary>
		/// Serves the numbers 0 to 6 and records each fetch offset. A fetch returns up to
		/// fetchLimit values starting at fetchOffset, capped at 7, so offset 6 with limit 3 returns
		/// only [6] and any offset of 7 or more returns an empty list.
		/// </summary>
		class NumbersPanel : MonoBehaviour, ISVStreamingScrollPanel
		{
			public readonly List<int> Fetches = new List<int>();

			public void PerformFetch(int fetchOffset, int fetchLimit, SVStreamingScrollPanelDataManager.FetchDataCallback callback)
			{
				Fetches.Add(fetchOffset);
				callback(fetchOffset, fetchLimit, Enumerable.Range(fetchOffset, System.Math.Max(0, System.Math.Min(fetchLimit, 7 - fetchOffset))).Cast<object>().ToList());
			}

			public void PopulateCell(GameObject cell, object data)
			{
				(cell.GetComponent<UILabel>() ?? cell.AddComponent<UILabel>()).text = data.ToString();
			}
		}

		[Fact]
		public void ABoundTabControlShowsTheViewModelsTabsAndAStreamingPanelItsCellsAPageAtATime()
		{
			var screen = new GameObject("Screen");
			var viewModel = screen.AddComponent<TabsViewModel>();
			viewModel.Initialize(null);
			var tabs = NGUITools.AddChild(screen).AddComponent<UITabControl>();
			GameObject friends = NGUITools.AddChild(tabs.gameObject);
			friends.name = "FriendsList";
			GameObject clubs = NGUITools.AddChild(tabs.gameObject);
			clubs.name = "ClubsList";
			// The binder reads the view model's getTabs property by its name.
			tabs.gameObject.AddComponent<UITabControlBinder>().itemSource = "getTabs";

			var panel = NGUITools.AddChild(clubs).AddComponent<NumbersPanel>();
			var streaming = panel.gameObject.AddComponent<SVStreamingScrollPanelDataManager>();
			streaming.grid = NGUITools.AddChild(panel.gameObject).AddComponent<UIGrid>();
			streaming.cellPrefab = new GameObject("CellPrefab");
			streaming.pageSize = 3;
			EngineLoop.RunFrames(1);

			Assert.Equal(new[] { "Friends", "Clubs" }, tabs.TabButtons.Select(b => b.GetComponent<UILabel>().text));
			Assert.True(friends.activeSelf);
			Assert.False(clubs.activeSelf);
			UICamera.Notify(tabs.TabButtons[1], "OnClick", null);
			Assert.True(clubs.activeSelf);
			Assert.False(friends.activeSelf);

			// Showing the clubs tab lets the panel make its first fetch at offset 0, which fills
			// cells 0, 1 and 2 with a page size of 3.
			EngineLoop.RunFrames(1);
			Assert.Equal(new[] { "0", "1", "2" }, streaming.grid.GetChildList().Select(c => c.GetComponent<UILabel>().text));
			// Of the three requests, only two fetch, at offsets 3 and 6. The page from offset 6
			// holds a single value, after which no further fetch is made, and the grid ends with
			// seven cells.
			streaming.FetchNextPage();
			streaming.FetchNextPage();
			streaming.FetchNextPage();
			Assert.Equal(new[] { 0, 3, 6 }, panel.Fetches);
			Assert.Equal(7, streaming.grid.GetChildList().Count);

			// Reset(true) fetches the first page again at offset 0 and leaves the grid with three
			// cells.
			streaming.Reset(true);
			Assert.Equal(new[] { 0, 3, 6, 0 }, panel.Fetches);
			Assert.Equal(3, streaming.grid.GetChildList().Count);
		}
	}
}
