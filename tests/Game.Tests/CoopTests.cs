using GameServerStandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CoopTests : EngineTest
	{
		/// <summary>Another player (another id on the server) creates a club.</summary>
		static Club ClubOf(string playerId, string name, bool closed = false, int level = 0, string language = "en_US", int[] buckets = null)
		{
			// Median buckets default to three zeros when none are given, and the test fails here
			// unless the server answers SUCCESS.
			var club = new Club { Name = name, Description = "Sun and sand", Banner = "flag_02", Language = language, Closed = closed, LevelRequirement = level, MedianBuckets = buckets ?? new int[3] };
			Assert.Equal("SUCCESS", SVGameManager.Instance.Server.Guilds.Create(playerId, club));
			return club;
		}

		/// <summary>Runs frames until the condition holds, giving the finder's answers (over HTTP) time to come.</summary>
		static bool RunUntilAnswered(System.Func<bool> condition)
		{
			// Each polled frame sleeps 2 ms so background replies can arrive; the result is
			// RunUntil's, false once its limit of 2500 runs out.
			return EngineLoop.RunUntil(() => { System.Threading.Thread.Sleep(2); return condition(); }, 2500);
		}

		[Fact]
		public void TheRecommendedCoOpsCardGrantsItsLootAndJoinsTheRecommendedClub()
		{
			Boot();
			// The closed club and the level-10 club are passed over, so the card recommends the
			// open Sunny Club.
			ClubOf("200", "Closed Club", closed: true);
			ClubOf("201", "High Club", level: 10);
			Club open = ClubOf("202", "Sunny Club");
			// Ten xp reaches the level at which clubs open to the player.
			InventoryHelper.Currency.Add("xp", 10, "test");
			MotdMainDialog.OpenCustomMotd(MotdCardType.JoinCoop);
			var card = SVUIManager.Instance.GetOpenDialogByType<RecommendedCoOpsGemMOTD>();
			Assert.True(RunUntilAnswered(() => card.IsInitialized));

			// The join button is found by name among the card's UIButtons.
			UICamera.Notify(System.Array.Find(card.GetComponentsInChildren<UIButton>(), b => b.name == "JoinButton").gameObject, "OnClick", null);
			// Joining from the card grants its loot; the wait ends when cash reaches 5.
			Assert.True(EngineLoop.RunUntil(() => InventoryHelper.Currency.GetCount("cash") == 5, 300));
			Assert.Equal(open.Id, AllianceManager.CurrentAlliance.Id);
			Assert.Equal("MEMBER", open.Roles[SVGameManager.PlayerIDString]);
			// The card's seen count becomes 1, the message dialog closes, and the community dialog
			// opens on chat.
			Assert.Equal(1, InventoryHelper.GetFlag(AllianceManager.TimesSeenRecommendedCoopGemMOTD));
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<MotdMainDialog>());
			Assert.Equal("chat", SVUIManager.Instance.GetOpenDialogByType<CommunityDialog>().SelectedTab);
		}

		/// <summary>Taps the button of that name inside the screen.</summary>
		static void Tap(Component screen, string button)
		{
			UICamera.Notify(System.Array.Find(screen.GetComponentsInChildren<UIButton>(), b => b.name == button).gameObject, "OnClick", null);
		}

		/// <summary>
		/// The player, at the clubs' level, joins the club and opens its chat: the club button opens
		/// the club dialog on the club, whose chat button opens the community dialog's chat panel.
		/// </summary>
		static BeachClubChatContents JoinAndOpenClubChat(Club club)
		{
			InventoryHelper.Currency.Add("xp", 10, "test");
			// Joins by club id alone; the HUD club button then opens the club info dialog within
			// 30 frames.
			AllianceManager.JoinAlliance(new AllianceInfo(new Legacy.Wellezo.Dravalin.GuildsModelV2.GuildDataModel { GuildId = club.Id }), null);
			UICamera.Notify(HUD.getHUDElementByName("Club"), "OnClick", null);
			EngineLoop.RunFrames(30);
			Tap(SVUIManager.Instance.GetOpenDialogByType<BeachClubInfoContents>(), "ChatButton");
			EngineLoop.RunFrames(2);
			return SVUIManager.Instance.GetOpenDialogByType<CommunityDialog>().GetComponentInChildren<BeachClubChatContents>();
		}

		[Fact]
		public void AfterARestartThePlayerIsStillInTheClubWithTheirPublishedLevelAndName()
		{
			Boot();
			// A new player is published at level 1; the 10 xp added below shows up as level 2
			// after the restart.
			Assert.Equal(1, SVGameManager.Instance.Server.Social.Find(SVGameManager.PlayerIDString).Level);
			Club club = ClubOf("200", "Sunny Club");
			AllianceManager.JoinAlliance(new AllianceInfo(new Legacy.Wellezo.Dravalin.GuildsModelV2.GuildDataModel { GuildId = club.Id }), null);
			InventoryHelper.Currency.Add("xp", 10, "test");
			Assert.True(EngineLoop.RunUntil(() => AllianceManager.CurrentAlliance != null, 100));

			EngineLoop.Quit();
			EngineLoop.Reset();
			Boot();
			Assert.True(EngineLoop.RunUntil(() => AllianceManager.CurrentAlliance != null, 100));
			Assert.Equal(club.Id, AllianceManager.CurrentAlliance.Id);
			GameServerStandIn.PlayerProfile me = SVGameManager.Instance.Server.Social.Find(SVGameManager.PlayerIDString);
			Assert.Equal(2, me.Level);
			AllianceManager.SendCustomMessageToChat(club.Id, new AllianceChatMessage("chat"), null);
			// The chat message is stamped with the player's published name.
			Assert.Equal(me.Name, SVGameManager.Instance.Server.Chat.Messages(club.Id + "_chat")[0].Body["playerName"]);
		}

		[Fact]
		public void TwoMembersChatThroughTheClubChatPanelsInput()
		{
			Boot();
			GameServer server = SVGameManager.Instance.Server;
			Club club = ClubOf("200", "Sunny Club");
			string conversation = club.Id + "_chat";
			// Player 200 joins the conversation so the pushes sent to it can be counted.
			server.Chat.Join("200", conversation);
			var pushedTo200 = new System.Collections.Generic.List<string>();
			server.Chat.Pushed += (to, from, notice) => { if (to == "200") pushedTo200.Add(notice); };
			BeachClubChatContents panel = JoinAndOpenClubChat(club);

			// The panel's send button opens an input dialog, and its own send button posts the
			// text and closes the dialog.
			Tap(panel, "SendButton");
			var input = SVUIManager.Instance.GetOpenDialogByType<BeachClubChatInputDialogUnity>();
			input.textInput.value = "Hello club";
			Tap(input, "SendButton");
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<BeachClubChatInputDialogUnity>());
			Assert.Equal("Hello club", server.Chat.Messages(conversation)[0].Body["text"]);
			// Exactly one push reaches player 200, and it carries the text.
			Assert.Contains("Hello club", Assert.Single(pushedTo200));

			server.Chat.Post("200", conversation, new System.Collections.Generic.Dictionary<string, object> { { "type", "chat" }, { "text", "Welcome!" }, { "playerName", "Ann" }, { "role", "LEADER" } });
			// The post from 200 counts as one unread message until a frame shows it as tile 1,
			// after the player's own tile 0. Its LEADER role maps to the leader loc key, and the
			// unread count drops to 0.
			Assert.Equal(1, AllianceChatManager.GetNewMessageCount(AllianceChatConversationType.Chat));
			EngineLoop.RunFrames(1);
			var tile = Assert.IsType<BeachClubChatTile>(panel.Tiles[1]);
			Assert.Equal("Welcome!", tile.MessageText);
			Assert.Equal("AllianceCommon_AllianceLeader", tile.RoleLocKey);
			Assert.False(tile.FromSelf);
			Assert.True(panel.Tiles[0].FromSelf);
			Assert.Equal(0, AllianceChatManager.GetNewMessageCount(AllianceChatConversationType.Chat));
		}

		/// <summary>Opens the helping hand dialog from the club chat panel's button.</summary>
		static HelpingHandDialog OpenHelpingHands(BeachClubChatContents panel)
		{
			Tap(panel, "HelpingHandButton");
			EngineLoop.RunFrames(1);
			return SVUIManager.Instance.GetOpenDialogByType<HelpingHandDialog>();
		}

		[Fact]
		public void HelpingHandsAskTheClubForHelpUntilTheirCooldownsWhichLastOverARestart()
		{
			Boot();
			GameServer server = SVGameManager.Instance.Server;
			Club club = ClubOf("200", "Sunny Club");
			BeachClubChatContents panel = JoinAndOpenClubChat(club);
			// Each send uses one hand, so the count falls by one per loop from kNumEdicts, and the
			// dialog closes after each send.
			for (int i = 0; i < AllianceManager.kNumEdicts; i++)
			{
				HelpingHandDialog hands = OpenHelpingHands(panel);
				Assert.Equal(AllianceManager.kNumEdicts - i, hands.HandsToSend);
				UICamera.Notify(hands.HelpingHandsGridObject.GetComponentInChildren<HelpingHandDonateCell>().gameObject, "OnClick", null);
				EngineLoop.RunFrames(2);
				Assert.Null(SVUIManager.Instance.GetOpenDialogByType<HelpingHandDialog>());
			}
			Assert.Equal(AllianceManager.kNumEdicts, server.Chat.Messages(club.Id + "_chat").Count);
			Assert.Equal("farmhand_01", server.Chat.Messages(club.Id + "_chat")[0].Body["hero"]);
			// The last hand returns about three hours ahead, allowing 5 seconds of elapsed time,
			// and a local notification is scheduled for that time.
			long lastReady = AllianceManager.EdictAvailableTimes[AllianceManager.kNumEdicts - 1];
			Assert.InRange(lastReady - SVTime.CurrentUnix(), 3 * 3600 - 5, 3 * 3600);
			Assert.InRange(LocalNotificationManager.Instance.GetLocalNotification("notif_edict_ready_farmhand_01").timestamp, lastReady - 1, lastReady);
			Assert.Equal("Your helping hand is back!", LocalNotificationManager.Instance.GetLocalNotification("notif_edict_ready_2").message);

			// With no hands left, a further tap posts nothing and opens a generic dialog instead.
			UICamera.Notify(OpenHelpingHands(panel).HelpingHandsGridObject.GetComponentInChildren<HelpingHandDonateCell>().gameObject, "OnClick", null);
			Assert.Equal(AllianceManager.kNumEdicts, server.Chat.Messages(club.Id + "_chat").Count);
			Assert.NotNull(SVUIManager.Instance.GetOpenDialogByType<SVGenericMultifunctionDialog>());

			// The cooldowns are restored after reset and boot, so the dialog offers 0 hands.
			EngineLoop.Reset();
			Boot();
			Assert.Equal(lastReady, AllianceManager.EdictAvailableTimes[AllianceManager.kNumEdicts - 1]);
			Assert.Equal(0, OpenHelpingHands(JoinAndOpenClubChat(club)).HandsToSend);
		}

		[Fact]
		public void AHelpRequestShowsAsAHelpTileToTheOtherMemberWhoseButtonLendsAHeroAndMarksItAnswered()
		{
			Boot();
			GameServer server = SVGameManager.Instance.Server;
			Club club = ClubOf("200", "Sunny Club");
			string asker = SVGameManager.PlayerIDString;
			BeachClubChatContents panel = JoinAndOpenClubChat(club);
			UICamera.Notify(OpenHelpingHands(panel).HelpingHandsGridObject.GetComponentInChildren<HelpingHandDonateCell>().gameObject, "OnClick", null);
			EngineLoop.RunFrames(2);
			var request = Assert.IsType<BeachClubHelpChatTile>(Assert.Single(panel.Tiles));
			// The asker sees no button on their own request.
			Assert.False(request.ShowButton);

			// The other member plays on another device: a restart under another save.
			EngineLoop.Quit();
			EngineLoop.Reset();
			// A subfolder of the data path gives a fresh save, so the boot makes a new player id.
			Application.persistentDataPath = System.IO.Path.Combine(Application.persistentDataPath, "other");
			Boot();
			Assert.NotEqual(asker, SVGameManager.PlayerIDString);
			panel = JoinAndOpenClubChat(club);
			request = Assert.IsType<BeachClubHelpChatTile>(Assert.Single(panel.Tiles));
			Assert.True(request.ShowButton);
			Assert.EndsWith("needs a helping hand!", request.MessageText);
			Assert.Equal("Send help", request.ButtonText);

			Tap(request, "Button");
			EngineLoop.RunFrames(1);
			ChatMessage answer = server.Chat.Messages(club.Id + "_chat")[1];
			// The answer is a sendHero message naming the hero and the asker as receiver. The same
			// tile turns into an answered line, and no new tile is added.
			Assert.Equal(new object[] { "sendHero", "farmhand_01", asker }, new[] { answer.Body["type"], answer.Body["hero"], answer.Body["receiverId"] });
			Assert.True(request.IsAnswered);
			Assert.False(request.ShowButton);
			Assert.StartsWith("You sent a helping hand to", request.MessageText);
			Assert.Single(panel.Tiles);
		}

		[Fact]
		public void AClubInviteReachesTheInboxAndJoiningFromItJoinsTheClosedClub()
		{
			Boot();
			GameServer server = SVGameManager.Instance.Server;
			// Sets profile 200 so that the invite carries the sender's name.
			server.Social.SetPlayer(new PlayerProfile { Id = "200", Name = "Ann", Level = 3 });
			Club club = ClubOf("200", "Closed Club", closed: true);
			Assert.Equal("SUCCESS", server.Guilds.Invite("200", club.Id, SVGameManager.PlayerIDString));

			BeachClubInviteMessage invite = Assert.Single(AllianceInviteManager.InboxMessages);
			Assert.Equal("Ann", invite.Sender.FarmName);
			// Time to expiry is the club invite TTL less up to 5 seconds already elapsed.
			Assert.InRange(invite.SecondsUntilExpiration, AllianceInviteManager.ClubInviteTTL - 5, AllianceInviteManager.ClubInviteTTL);
			// Accepting joins the club although it is closed; the invite becomes inactive and
			// leaves the inbox.
			AllianceInviteManager.AcceptInvite(invite.Invite, null);

			Assert.Equal(club.Id, AllianceManager.CurrentAlliance.Id);
			Assert.Equal("MEMBER", club.Roles[SVGameManager.PlayerIDString]);
			Assert.False(invite.IsActive);
			Assert.Empty(AllianceInviteManager.InboxMessages);
		}

		[Fact]
		public void TheFinderStoresThePlayersDocumentAndSuggestsTheClubsNearestTheirBuckets()
		{
			Boot();
			GameServer server = SVGameManager.Instance.Server;
			// After boot the player's document is stored in the finder: level 1 gives level bucket
			// 0, at version 1.
			Assert.True(RunUntilAnswered(() => MatchmakingManager.PlayerDocument != null && server.Finder.Document(MatchmakingManager.PlayersIndex, SVGameManager.PlayerIDString) != null));
			var document = server.Finder.Document(MatchmakingManager.PlayersIndex, SVGameManager.PlayerIDString);
			Assert.Equal(1L, document["level"]);
			Assert.Equal(0L, document["LevelBucket"]);
			Assert.Equal(1L, document["_version"]);
			Club far = ClubOf("200", "Far Club", buckets: new[] { 3, 3, 3 });
			Club near = ClubOf("201", "Near Club", buckets: new[] { 0, 0, 1 });
			// The French club is left out by language. Of the rest, buckets [0, 0, 1] score lower
			// than [3, 3, 3] against the player's, so the near club comes first.
			ClubOf("202", "French Club", language: "fr_FR");

			System.Collections.Generic.List<AllianceInfo> found = null;
			AllianceManager.RecommendedAlliances(5, (ok, alliances) => found = alliances, true);
			Assert.True(RunUntilAnswered(() => found != null));
			Assert.Equal(new[] { near.Id, far.Id }, found.ConvertAll(a => a.Id));
			Assert.True(MatchmakingHelper.Buckets.GetMatchScore(found[0]) < MatchmakingHelper.Buckets.GetMatchScore(found[1]));
		}

		[Fact]
		public void AClosedClubTakesARequestUntilAcceptedAndTheLeaderEditsHandsOverPromotesDemotesAndKicks()
		{
			Boot();
			GameServer server = SVGameManager.Instance.Server;
			string me = SVGameManager.PlayerIDString;
			Club other = ClubOf("199", "Other Club", closed: true);
			Club closed = ClubOf("200", "Closed Club", closed: true);
			var asked = new System.Collections.Generic.List<string>();
			foreach (Club club in new[] { other, closed })
			{
				AllianceManager.JoinAlliance(new AllianceInfo(new Legacy.Wellezo.Dravalin.GuildsModelV2.GuildDataModel { GuildId = club.Id }), r => asked.Add(r.ResponseCode));
			}
			// Requests to both closed clubs succeed but leave the player without a club.
			Assert.Equal(new[] { "REQUEST_JOIN_CLOSED_GUILD_SUCCEEDED", "REQUEST_JOIN_CLOSED_GUILD_SUCCEEDED" }, asked);
			Assert.Null(AllianceManager.CurrentAlliance);
			int accepted = 0;
			AllianceManager.RequestAccepted += () => accepted++;
			// Once club 200's leader accepts, Refresh fires RequestAccepted once, sets the club,
			// and drops the pending request to the other club.
			Assert.Equal("SUCCESS", server.Guilds.Accept("200", closed.Id, me));
			AllianceManager.Refresh(null);
			Assert.Equal(1, accepted);
			Assert.Equal(closed.Id, AllianceManager.CurrentAlliance.Id);
			Assert.Empty(other.Requesters);
			AllianceManager.CurrentAlliance.Leave(r => asked.Add(r.ResponseCode));
			Assert.Null(AllianceManager.CurrentAlliance);

			AllianceInfo.Create("My Club", "Ours", "flag_01", 1, "en_US", false, r => asked.Add(r.ResponseCode));
			AllianceInfo.Create("Second Club", "", "flag_01", 1, "en_US", false, r => asked.Add(r.ResponseCode));
			// The list gains Leave's code, then one code per Create; the three asserted show that
			// leaving and the first create succeed and the second create is refused.
			Assert.Equal(new[] { "SUCCESS", "SUCCESS", "ALREADY_IN_GUILD" }, asked.GetRange(2, 3));
			AllianceManager.Refresh(null);
			AllianceInfo mine = AllianceManager.CurrentAlliance;
			Assert.True(mine.LocalPlayerIsLeader);
			// Two other ids join the new club on the server.
			Assert.Equal("REQUEST_JOIN_OPEN_GUILD_SUCCEEDED", server.Guilds.Join("201", mine.Id, 5));
			Assert.Equal("REQUEST_JOIN_OPEN_GUILD_SUCCEEDED", server.Guilds.Join("202", mine.Id, 5));
			mine.EditDetails("Sun all day", "flag_05", 3, "fr_FR", false, null);
			Assert.Equal("Sun all day", mine.Description);
			Assert.Equal(Legacy.Wellezo.Dravalin.GuildsModelV2.GuildInviteStatus.CLOSED, mine.InviteStatus);

			var results = new System.Collections.Generic.List<Legacy.Wellezo.Dravalin.GuildsV2.Result>();
			mine.PromoteMemberToModerator("201", r => results.Add(r.Result));
			Assert.True(mine.GetMemberByPid("201").IsModerator);
			mine.KickMember("202", "Bob", r => results.Add(r.Result));
			Assert.Null(mine.GetMemberByPid("202"));
			int demoted = 0;
			AllianceManager.DemotedToMember += r => demoted++;
			// Handing leadership to 201 demotes the player. After Refresh, DemotedToMember has
			// fired once and the player is a moderator, so kicking 201 returns MethodFail.
			mine.PromoteMemberToLeader("201", r => results.Add(r.Result));
			AllianceManager.Refresh(null);
			Assert.Equal(1, demoted);
			Assert.True(mine.LocalPlayerIsModerator);
			mine.KickMember("201", "Ann", r => results.Add(r.Result));
			Assert.Equal(new[] { Legacy.Wellezo.Dravalin.GuildsV2.Result.Success, Legacy.Wellezo.Dravalin.GuildsV2.Result.Success, Legacy.Wellezo.Dravalin.GuildsV2.Result.Success, Legacy.Wellezo.Dravalin.GuildsV2.Result.MethodFail }, results);

			int kicked = 0;
			AllianceManager.KickedFromAlliance += () => kicked++;
			// 201, now leader, sets the player's role to null, which removes them; Refresh reports
			// the kick once and clears the current club.
			Assert.Equal("SUCCESS", server.Guilds.SetRole("201", mine.Id, me, null));
			AllianceManager.Refresh(null);
			Assert.Equal(1, kicked);
			Assert.Null(AllianceManager.CurrentAlliance);
			Assert.False(server.Social.FindClub(mine.Id).Roles.ContainsKey(me));
		}

		[Fact]
		public void OnJoiningTheMembersValuesManagerStoresTheMediansOfTheMembersBucketsWithTheClub()
		{
			Boot();
			GameServer server = SVGameManager.Instance.Server;
			Club club = ClubOf("200", "Sunny Club");
			foreach (string member in new[] { "201", "202" }) server.Guilds.Join(member, club.Id, 5);
			// Stores equal bucket summaries for each member: 3, 3 and 1.
			foreach (var values in new[] { ("200", 3), ("201", 3), ("202", 1) })
			{
				var summary = new System.Collections.Generic.Dictionary<string, object> { { "MADBucket", values.Item2 }, { "LoginsBucket", values.Item2 }, { "LevelBucket", values.Item2 } };
				server.Guilds.SetMemberValues(values.Item1, club.Id, summary, null);
			}
			// The values manager is in NotInCoOp before the join and Idle after it.
			Assert.Equal("NotInCoOp", AlliancePlayerValuesManager.GetStateName());

			AllianceManager.JoinAlliance(new AllianceInfo(new Legacy.Wellezo.Dravalin.GuildsModelV2.GuildDataModel { GuildId = club.Id }), null);
			// With the player's own summary of 0 added to 3, 3 and 1, every stored median is 1.
			Assert.Equal(new[] { 1, 1, 1 }, club.MedianBuckets);
			Assert.Equal(0, club.Summaries[SVGameManager.PlayerIDString]["LevelBucket"]);
			Assert.InRange(club.LastPlayerValueUpdate, server.Now - 5, server.Now);
			Assert.Equal("Idle", AlliancePlayerValuesManager.GetStateName());
			Assert.Equal(1, AllianceManager.CurrentAlliance.medianMADBucket);
		}

		[Fact]
		public void TheBrowsePanelListsTheClubsAsCardsAndJoinsThePickedOne()
		{
			Boot();
			Club first = ClubOf("200", "Alpha Club");
			Club second = ClubOf("201", "Beta Club", closed: true);
			Club third = ClubOf("202", "Gamma Club");
			// Builds the browse panel by hand: a paging manager with page size 2, a grid, and a
			// card prefab.
			var panelObject = NGUITools.AddChild(new GameObject("Coop").AddComponent<AllianceV2PanelManager>().gameObject);
			var browse = panelObject.AddComponent<AllianceV2BrowsePanel>();
			var pages = panelObject.AddComponent<SVStreamingScrollPanelDataManager>();
			pages.pageSize = 2;
			pages.grid = NGUITools.AddChild(panelObject).AddComponent<UIGrid>();
			pages.cellPrefab = new GameObject("Card");
			pages.cellPrefab.AddComponent<AllianceV2AllianceCard>();
			browse.JoinClicked += (alliance, callback) => AllianceManager.JoinAlliance(alliance, null);
			EngineLoop.RunFrames(1);
			pages.FetchNextPage();

			// After one frame and one fetch, the grid holds cards for all three clubs in creation
			// order, each showing its join button.
			var cards = pages.grid.GetComponentsInChildren<AllianceV2AllianceCard>();
			Assert.Equal(new[] { first.Id, second.Id, third.Id }, System.Array.ConvertAll(cards, c => c.AllianceInfo.Id));
			Assert.All(cards, c => Assert.True(c.ShowJoinButton));
			cards[2].OnJoinClicked();
			Assert.Equal(third.Id, AllianceManager.CurrentAlliance.Id);
			// After the join, a refresh hides the join button on the first card.
			browse.Refresh();
			EngineLoop.RunFrames(1);
			Assert.False(pages.grid.GetComponentsInChildren<AllianceV2AllianceCard>()[0].ShowJoinButton);
		}

		[Fact]
		public void TheChatTabIsLockedBelowTheClubLevelThenOffersAClubAndItsBadgeCountsUnreadMessages()
		{
			Boot();
			// A scripted action opens the community dialog on its chat tab.
			new SVActionSequence("Social", new[] { new SVProtoAction { actionType = "OpenSocialCenterAction", param1 = "chat" } }).Update();
			EngineLoop.RunFrames(1);
			var tab = SVUIManager.Instance.GetOpenDialogByType<CommunityDialog>().GetComponentInChildren<ChatPanelTab>();
			// Below club level the tab shows the locked panel; after 10 xp and a tap it shows the
			// no-club panel.
			Assert.StartsWith("ChatPanelLocked", tab.target.name);

			InventoryHelper.Currency.Add("xp", 10, "test");
			UICamera.Notify(tab.gameObject, "OnClick", null);
			EngineLoop.RunFrames(1);
			Assert.StartsWith("ChatPanelNoClub", tab.target.name);

			Club club = ClubOf("200", "Sunny Club");
			AllianceManager.JoinAlliance(new AllianceInfo(new Legacy.Wellezo.Dravalin.GuildsModelV2.GuildDataModel { GuildId = club.Id }), null);
			// After joining, one post to the club's chat makes the tab's badge count 1.
			tab.SetStatus(false);
			SVGameManager.Instance.Server.Chat.Post("200", club.Id + "_chat", new System.Collections.Generic.Dictionary<string, object> { { "text", "Hi!" } });
			Assert.Equal(1, tab.ChatAlertBadge.Count);
		}
	}
}
