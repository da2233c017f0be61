using GameServerStandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BeachClubDialogTests : EngineTest
	{
		/// <summary>The player taps the club button on the HUD; the camera pans to the beach club first.</summary>
		static void TapClubButton()
		{
			UICamera.Notify(HUD.getHUDElementByName("Club"), "OnClick", null);
			// Thirty frames let the camera pan to the beach club before the dialog is looked up.
			EngineLoop.RunFrames(30);
		}

		static void ReachLevel3()
		{
			// Raises a change of the player's XP item to 35, which these tests treat as reaching
			// level 3.
			SVEngineNotifications.RaiseResourceChanged("player", SVLevelManager.XpItemId, 35, 35);
		}

		[Fact]
		public void TheClubButtonOpensTheClubDialogAndBelowTheUnlockLevelTheLockedState()
		{
			Boot();
			TapClubButton();
			// Below the unlock level no club dialog opens. A generic message titled Beach clubs
			// shows the unlock level instead, and Press(0) dismisses it.
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<BeachClubDialog>());
			var locked = System.Array.Find(Object.FindObjectsOfType<SVGenericMultifunctionDialog>(), d => d.Label("Title").text == "Beach clubs");
			Assert.Equal("Beach clubs open at level 2.", locked.Label("Body").text);
			locked.Press(0);

			ReachLevel3();
			TapClubButton();
			var dialog = SVUIManager.Instance.GetOpenDialogByType<BeachClubDialog>();
			// With no club yet, the dialog opens on its join view and the locked message isn't
			// shown again.
			Assert.Equal(BeachClubDialog.ViewState.Join, dialog.CurrentView);
			Assert.False(dialog.IsInAlliance);
			Assert.DoesNotContain(Object.FindObjectsOfType<SVGenericMultifunctionDialog>(), d => d.Label("Title").text == "Beach clubs");
		}

		/// <summary>Taps the button of that name inside the screen.</summary>
		static void Tap(Component screen, string button)
		{
			// Array.Find yields null when no button has that name, so a wrong name fails at the
			// gameObject access.
			UICamera.Notify(System.Array.Find(screen.GetComponentsInChildren<UIButton>(), b => b.name == button).gameObject, "OnClick", null);
		}

		[Fact]
		public void WithNoClubTheJoinViewListsTheClubsItsSearchFindsSomeAndACellJoinsItsClub()
		{
			Boot();
			ReachLevel3();
			var guilds = SVGameManager.Instance.Server.Guilds;
			var sunny = new Club { Name = "Sunny Club", Language = "en_US" };
			// The sunny instance is kept so its Id and Roles can be read after the server holds
			// it.
			guilds.Create("200", sunny);
			// Calm Club is closed, yet it still appears among the recommended clubs.
			guilds.Create("201", new Club { Name = "Calm Club", Language = "en_US", Closed = true });
			TapClubButton();
			var dialog = SVUIManager.Instance.GetOpenDialogByType<BeachClubDialog>();
			var join = dialog.GetComponentInChildren<BeachClubJoinContents>();
			// The recommended clubs come from the finder, over HTTP.
			Assert.True(EngineLoop.RunUntil(() => { System.Threading.Thread.Sleep(2); return join.GetComponentsInChildren<BeachClubInfoCell>().Length == 2; }, 2500));
			EngineLoop.RunFrames(1);
			Assert.Equal(new[] { "Sunny Club", "Calm Club" }, System.Array.ConvertAll(join.GetComponentsInChildren<BeachClubInfoCell>(), c => c.ClubName));
			// In the recommended list, the first cell, Sunny Club, shows its badge.
			Assert.True(join.GetComponentsInChildren<BeachClubInfoCell>()[0].BadgeActive);

			Tap(join, "SearchButton");
			var filters = SVUIManager.Instance.GetOpenDialogByType<BeachClubSearchFiltersDialog>();
			filters.GetComponentInChildren<UIInput>().value = "club";
			// The privacy toggle is tapped for this search, and the results include the closed
			// Calm Club alongside Sunny Club.
			Tap(filters, "PrivacyToggleButton");
			Tap(filters, "SearchButton");
			// Searching closes the filters dialog and switches the join view to its results.
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<BeachClubSearchFiltersDialog>());
			Assert.Equal(BeachClubJoinContents.ViewState.ViewResults, join.CurrentState);
			Assert.Equal(new[] { "Sunny Club", "Calm Club" }, System.Array.ConvertAll(join.Clubs, c => c.Name));
			Tap(join, "SearchButton");
			filters = SVUIManager.Instance.GetOpenDialogByType<BeachClubSearchFiltersDialog>();
			filters.GetComponentInChildren<UIInput>().value = "sunny";
			// The second search, for sunny, narrows the cells to one; Assert.Single fails on any
			// other count.
			Tap(filters, "SearchButton");
			EngineLoop.RunFrames(2);
			BeachClubInfoCell cell = Assert.Single(join.GetComponentsInChildren<BeachClubInfoCell>());
			// In this search result Sunny Club's badge is off, unlike in the recommended list.
			Assert.False(cell.BadgeActive);

			UICamera.Notify(cell.gameObject, "OnClick", null);
			// Tapping the cell makes it the viewed alliance. Join then sets it as the player's
			// alliance, with the MEMBER role on the server.
			Assert.Equal(sunny.Id, dialog.ViewedAlliance.Id);
			Tap(dialog, "JoinButton");
			Assert.Equal(sunny.Id, AllianceManager.CurrentAlliance.Id);
			Assert.Equal("MEMBER", sunny.Roles[SVGameManager.PlayerIDString]);
		}

		[Fact]
		public void DraggingTheJoinViewToItsEndShowsAllThirtyThreeClubs()
		{
			Boot();
			ReachLevel3();
			// Ids 300 to 332 give 33 open clubs, three more than the 30 cells the view first
			// builds.
			for (int i = 0; i < 33; i++)
			{
				SVGameManager.Instance.Server.Guilds.Create((300 + i).ToString(), new Club { Name = "Club " + i, Language = "en_US" });
			}
			TapClubButton();
			var join = SVUIManager.Instance.GetOpenDialogByType<BeachClubDialog>().GetComponentInChildren<BeachClubJoinContents>();
			Assert.True(EngineLoop.RunUntil(() => { System.Threading.Thread.Sleep(2); return join.GetComponentsInChildren<BeachClubInfoCell>().Length == 30; }, 2500));
			// Each drag is a press, a leftward drag and a release. The check inside the loop shows
			// that the 1000 drag still leaves 30 cells, and all 33 appear only after the 5000 one.
			foreach (float left in new[] { 1000f, 5000f })
			{
				Assert.Equal(30, join.GetComponentsInChildren<BeachClubInfoCell>().Length);
				UICamera.Notify(join.gameObject, "OnPress", true);
				UICamera.Notify(join.gameObject, "OnDrag", new Vector2(-left, 0f));
				UICamera.Notify(join.gameObject, "OnPress", false);
			}
			Assert.Equal(33, join.GetComponentsInChildren<BeachClubInfoCell>().Length);
		}

		/// <summary>The open message dialog of that title.</summary>
		static SVGenericMultifunctionDialog Message(string title)
		{
			// Returns null when no open message has that title, so callers that read its labels
			// fail there.
			return System.Array.Find(Object.FindObjectsOfType<SVGenericMultifunctionDialog>(), d => d.Label("Title").text == title);
		}

		/// <summary>Opens the club dialog on its create panel, with the flag picked in the flag picker.</summary>
		static BeachClubCreateContents OpenCreatePanel(int flag)
		{
			TapClubButton();
			Tap(SVUIManager.Instance.GetOpenDialogByType<BeachClubDialog>(), "CreateTab");
			var create = SVUIManager.Instance.GetOpenDialogByType<BeachClubDialog>().GetComponentInChildren<BeachClubCreateContents>();
			Tap(create, "ChangeFlagButton");
			var flags = SVUIManager.Instance.GetOpenDialogByType<BeachClubSelectFlagDialog>();
			// One frame lets the flag picker build its cells before one is tapped.
			EngineLoop.RunFrames(1);
			// Cells are numbered from zero with two digits: flag 7 taps Cell06, and after creation
			// the banner reads alliancesFlag_07_maxi.
			Tap(flags, "Cell" + (flag - 1).ToString("D2"));
			Tap(flags, "ChooseButton");
			return create;
		}

		[Fact]
		public void CreatingAClubPaysItsCostOnceAndMakesThePlayerItsLeader()
		{
			Boot();
			ReachLevel3();
			BeachClubCreateContents create = OpenCreatePanel(7);
			Assert.True(create.CanCreateClub);
			Assert.Equal("200", create.AllianceCreationCost);
			Tap(create, "CreateButton");
			// Creating without a name stops at a message and leaves the player without a club.
			Assert.Equal("Give your club a name.", Message("Create a club").Label("Body").text);
			Message("Create a club").Press(0);
			Assert.Null(AllianceManager.CurrentAlliance);

			// One step up on each picker gives the language da_DK and the minimum level 3 that the
			// server's club then holds.
			Tap(create, "LanguageIndexIncreaseButton");
			Tap(create, "MinimumLevelIncreaseButton");
			create.GetComponentsInChildren<UIInput>()[0].value = "Sandy Toes";
			create.GetComponentsInChildren<UIInput>()[1].value = "Sun all day";
			Tap(create, "CreateButton");
			EngineLoop.RunFrames(1);

			Club club = SVGameManager.Instance.Server.Guilds.ClubOf(SVGameManager.PlayerIDString);
			Assert.Equal(new object[] { "Sandy Toes", "Sun all day", "alliancesFlag_07_maxi", 3, "da_DK" }, new object[] { club.Name, club.Description, club.Banner, club.LevelRequirement, club.Language });
			Assert.Equal("LEADER", club.Roles[SVGameManager.PlayerIDString]);
			Assert.True(SVUIManager.Instance.GetOpenDialogByType<BeachClubDialog>().IsLeader);
			// The 200 cost is paid once, leaving 50 coins, and the creation intro dialog opens.
			Assert.Equal(50, InventoryHelper.Currency.GetCount("coins"));
			Assert.NotNull(SVUIManager.Instance.GetOpenDialogByType<AllianceCreationIntroDialog>());

			SVUIManager.Instance.GetOpenDialogByType<BeachClubDialog>().LeaveAlliance();
			// Press(1) confirms leaving, which clears the alliance and closes the club dialog.
			Message("Leave the club").Press(1);
			Assert.Null(AllianceManager.CurrentAlliance);
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<BeachClubDialog>());
			create = OpenCreatePanel(2);
			create.GetComponentsInChildren<UIInput>()[0].value = "Second Club";
			Tap(create, "CreateButton");
			// With 50 coins the second club is refused with the cost message. The server has no
			// club for the player, and the coins stay at 50.
			Assert.Equal("You need 200 Coins to create a club.", Message("Create a club").Label("Body").text);
			Assert.Null(SVGameManager.Instance.Server.Guilds.ClubOf(SVGameManager.PlayerIDString));
			Assert.Equal(50, InventoryHelper.Currency.GetCount("coins"));
		}

		[Fact]
		public void BelowTheCreateLevelTheCreatePanelShowsItsLockInsteadOfTheCreateButton()
		{
			Boot();
			// An XP of 15 lets the club dialog open while the create panel stays locked.
			SVEngineNotifications.RaiseResourceChanged("player", SVLevelManager.XpItemId, 15, 15);
			// The first pass runs below the create level, and the second runs after the
			// ReachLevel3 at the end of the first pass.
			foreach (bool canCreate in new[] { false, true })
			{
				TapClubButton();
				Tap(SVUIManager.Instance.GetOpenDialogByType<BeachClubDialog>(), "CreateTab");
				EngineLoop.RunFrames(1);
				Transform create = SVUIManager.Instance.GetOpenDialogByType<BeachClubDialog>().GetComponentInChildren<BeachClubCreateContents>().transform;
				GameObject locked = create.Find("CreateLockedLabel").gameObject;
				Assert.Equal(canCreate, create.Find("CreateButton").gameObject.activeSelf);
				// When creation is allowed the locked label must be inactive, which the expression
				// maps to null. When it isn't allowed, the label must show the level-3 text.
				Assert.Equal(canCreate ? null : "Create a club from level 3.", locked.activeSelf ? locked.GetComponent<UILabel>().text : null);
				// The save button stays hidden on the create panel in both passes.
				Assert.False(create.Find("Save/SaveButton").gameObject.activeSelf);
				SVUIManager.Instance.CloseAllDialogs();
				// Closing all dialogs and stepping two frames lets the next pass start with no
				// dialog open.
				EngineLoop.RunFrames(2);
				ReachLevel3();
			}
		}

		[Fact]
		public void TheLeaderEditsTheClubAndSaveSendsTheEditToTheServer()
		{
			Boot();
			ReachLevel3();
			var club = new Club { Name = "Sandy Toes", Description = "Sun", Language = "en_US" };
			SVGameManager.Instance.Server.Guilds.Create(SVGameManager.PlayerIDString, club);
			// The client's alliance is refreshed after the club was created directly on the
			// server, before the Club button is tapped.
			AllianceManager.Refresh(null);
			TapClubButton();
			var dialog = SVUIManager.Instance.GetOpenDialogByType<BeachClubDialog>();
			Tap(dialog.GetComponentInChildren<BeachClubInfoContents>(), "EditButton");
			var create = dialog.GetComponentInChildren<BeachClubCreateContents>();
			// Edit reuses the create panel, filled from the club; the second input holds the
			// description.
			Assert.Equal("Sun", create.GetComponentsInChildren<UIInput>()[1].value);
			create.GetComponentsInChildren<UIInput>()[1].value = "Sun all day";
			Tap(create, "PrivacyToggleButton");
			// Save writes the new description and the toggled privacy to the server's club, shows
			// the updated message, and returns to the My Club view.
			Tap(create, "SaveButton");
			EngineLoop.RunFrames(1);

			Assert.Equal("Sun all day", club.Description);
			Assert.True(club.Closed);
			Assert.Equal("Your club is updated.", Message("Club details").Label("Body").text);
			Assert.Equal(BeachClubDialog.ViewState.MyClub, dialog.CurrentView);
		}

		[Fact]
		public void TheFeaturedTabShowsTheSampleClubsOnTheFirstVisitThenTheOpenClubsFromTheServerWhoseClubOfTheMomentJoins()
		{
			Boot();
			ReachLevel3();
			var guilds = SVGameManager.Instance.Server.Guilds;
			var sunny = new Club { Name = "Sunny Club", Description = "Sand", Language = "en_US", Achievements = 250 };
			guilds.Create("200", sunny);
			guilds.Create("201", new Club { Name = "Closed Club", Language = "en_US", Closed = true });
			guilds.Create("202", new Club { Name = "High Club", Language = "en_US", LevelRequirement = 10 });
			// On the second visit the featured list leaves out Closed Club and High Club, which
			// requires level 10, and lists Sunny Club and Calm Club.
			guilds.Create("203", new Club { Name = "Calm Club", Language = "en_US" });
			// The first visit shows the tutorial's sample clubs; the featured clubs come from the next.
			BeachClubInfoCell cell = null;
			// Each visit closes all dialogs and reopens the club dialog on its featured tab. The
			// club of the moment is the first name in that visit's list.
			foreach (string[] clubs in new[] { new[] { "Sunny Shores", "Palm Grove", "Coral Cove" }, new[] { "Sunny Club", "Calm Club" } })
			{
				SVUIManager.Instance.CloseAllDialogs();
				EngineLoop.RunFrames(2);
				TapClubButton();
				Tap(SVUIManager.Instance.GetOpenDialogByType<BeachClubDialog>(), "FeaturedTab");
				EngineLoop.RunFrames(2);
				Transform featured = SVUIManager.Instance.GetOpenDialogByType<BeachClubFeaturedContents>().transform;
				Assert.Equal(clubs, System.Array.ConvertAll(featured.Find("FeaturedClubs").GetComponentsInChildren<BeachClubInfoCell>(), c => c.ClubName));
				cell = featured.Find("ClubOfTheMoment").GetComponentInChildren<BeachClubInfoCell>();
				Assert.Equal(clubs[0], cell.ClubName);
			}
			// After the loop the cell is Sunny Club, which has Achievements 250, and it shows the
			// super-accomplished sub text and its badge.
			Assert.Equal("AllianceManager_AllianceCell_SuperAccomplished", cell.ClubSubTextLocKey);
			Assert.True(cell.BadgeActive);

			UICamera.Notify(cell.gameObject, "OnClick", null);
			// Joining from the club of the moment adds the player to Sunny Club as MEMBER.
			Tap(SVUIManager.Instance.GetOpenDialogByType<BeachClubDialog>(), "JoinButton");
			Assert.Equal(sunny.Id, AllianceManager.CurrentAlliance.Id);
			Assert.Equal("MEMBER", sunny.Roles[SVGameManager.PlayerIDString]);
		}

		[Fact]
		public void WithNoOpenClubTheFeaturedTabAfterARestartShowsTheFirstSampleClubThenALaterVisitListsAnOpenClub()
		{
			Boot();
			// XP is added straight to the inventory here, rather than by a resource-changed
			// notification.
			InventoryHelper.Currency.Add("xp", 35, "test");
			var guilds = SVGameManager.Instance.Server.Guilds;
			guilds.Create("201", new Club { Name = "Closed Club", Language = "en_US", Closed = true });
			// The first visit is the tutorial's; the restart forgets its club of the moment.
			TapClubButton();
			EngineLoop.Quit();
			EngineLoop.Reset();
			Boot();
			// The first pass expects no featured clubs, since only a closed one exists. Sunny Club
			// is created at the end of each pass, so the second pass lists it.
			foreach (string[] clubs in new[] { new string[0], new[] { "Sunny Club" } })
			{
				SVUIManager.Instance.CloseAllDialogs();
				EngineLoop.RunFrames(2);
				TapClubButton();
				Tap(SVUIManager.Instance.GetOpenDialogByType<BeachClubDialog>(), "FeaturedTab");
				EngineLoop.RunFrames(2);
				var featured = SVUIManager.Instance.GetOpenDialogByType<BeachClubFeaturedContents>();
				Assert.Equal(BeachClubDialog.ViewState.FeaturedClubs, SVUIManager.Instance.GetOpenDialogByType<BeachClubDialog>().CurrentView);
				Assert.Equal(BeachClubFeaturedContents.ViewState.ViewResults, featured.CurrentState);
				Assert.Equal(clubs, System.Array.ConvertAll(featured.transform.Find("FeaturedClubs").GetComponentsInChildren<BeachClubInfoCell>(), c => c.ClubName));
				// With an empty list the club of the moment is the first sample club, Sunny
				// Shores; otherwise it is the first listed club.
				Assert.Equal(clubs.Length > 0 ? clubs[0] : "Sunny Shores", featured.transform.Find("ClubOfTheMoment").GetComponentInChildren<BeachClubInfoCell>().ClubName);
				guilds.Create("200", new Club { Name = "Sunny Club", Language = "en_US" });
			}
		}
	}
}
