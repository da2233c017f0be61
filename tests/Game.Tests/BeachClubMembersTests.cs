using System.Linq;
using Facebook.Unity;
using GameServerStandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BeachClubMembersTests : EngineTest
	{
		/// <summary>Answers Yes on the open confirmation, then Okay on its result.</summary>
		static void Confirm()
		{
			// Takes the last of the open message dialogs as the confirmation. It presses Yes,
			// steps one frame, then presses Okay on the same dialog once it has stopped waiting.
			var dialog = Object.FindObjectsOfType<SVGenericMultifunctionDialog>().Last();
			dialog.Press(1);
			EngineLoop.RunFrames(1);
			Assert.False(dialog.IsWaiting);
			dialog.Press(0);
		}

		/// <summary>Taps the button of that name inside the screen.</summary>
		static void Tap(Component screen, string button)
		{
			// Transform.Find searches by path below the screen, so the button must be a direct
			// child or be named by its path.
			UICamera.Notify(screen.transform.Find(button).gameObject, "OnClick", null);
		}

		/// <summary>At level 3 the player leads Sandy Toes with Ann and Bob, and opens its My Club tab.</summary>
		static BeachClubInfoContents OpenMyClub(out Club club)
		{
			SVEngineNotifications.RaiseResourceChanged("player", SVLevelManager.XpItemId, 35, 35);
			GameServer server = SVGameManager.Instance.Server;
			server.Social.SetPlayer(new PlayerProfile { Id = "200", Name = "Ann", Level = 5 });
			server.Social.SetPlayer(new PlayerProfile { Id = "201", Name = "Bob", Level = 6 });
			club = new Club { Name = "Sandy Toes", Language = "en_US" };
			server.Guilds.Create(SVGameManager.PlayerIDString, club);
			// Ann and Bob join with their levels, giving three members with the player as leader.
			server.Guilds.Join("200", club.Id, 5);
			server.Guilds.Join("201", club.Id, 6);
			AllianceManager.Refresh(null);
			UICamera.Notify(HUD.getHUDElementByName("Club"), "OnClick", null);
			// Thirty frames let the camera pan before the dialog is looked up.
			EngineLoop.RunFrames(30);
			var dialog = SVUIManager.Instance.GetOpenDialogByType<BeachClubDialog>();
			Tap(dialog, "MyClubTab");
			EngineLoop.RunFrames(2);
			return dialog.GetComponentInChildren<BeachClubInfoContents>();
		}

		[Fact]
		public void MyClubListsMembersWithRolesTheLeaderPromotesDemotesAndKicksAndLeaving()
		{
			Boot();
			var info = OpenMyClub(out Club club);
			Assert.Equal(BeachClubInfoContents.ViewState.Ready, info.CurrentState);
			Assert.True(info.IsPlayerLeader);
			BeachClubMemberInfoCell[] cells = info.GetComponentsInChildren<BeachClubMemberInfoCell>();
			// The leader's cell comes first, then the two members.
			Assert.Equal(new[] { "RichProfile_Guild_Leader", "RichProfile_Guild_Member", "RichProfile_Guild_Member" }, cells.Select(c => c.RoleLocKey));
			BeachClubMemberInfoCell ann = cells.Single(c => c.MemberName == "Ann");
			Assert.Equal(5, ann.Level);

			Tap(ann, "PromoteButton");
			Confirm();
			Assert.Equal("MODERATOR", club.Roles["200"]);
			// Ann's cell is looked up again after the promotion before its role is read.
			ann = info.GetComponentsInChildren<BeachClubMemberInfoCell>().Single(c => c.MemberName == "Ann");
			Assert.Equal("RichProfile_Guild_Moderator", ann.RoleLocKey);
			Tap(ann, "DemoteButton");
			Confirm();
			Assert.Equal("MEMBER", club.Roles["200"]);

			Tap(info.GetComponentsInChildren<BeachClubMemberInfoCell>().Single(c => c.MemberName == "Bob"), "KickButton");
			Confirm();
			// Kicking removes Bob's role on the server. Two frames later the list holds the player
			// and Ann, with the player's cell mapped to the player id.
			Assert.False(club.Roles.ContainsKey("201"));
			EngineLoop.RunFrames(2);
			Assert.Equal(new[] { SVGameManager.PlayerIDString, "Ann" }, info.GetComponentsInChildren<BeachClubMemberInfoCell>().Select(c => c.IsPlayer ? SVGameManager.PlayerIDString : c.MemberName));

			Tap(info, "LeaveButton");
			// Leaving needs only Yes. The player's role goes, and Ann, the only member left,
			// becomes LEADER.
			Object.FindObjectsOfType<SVGenericMultifunctionDialog>().Last().Press(1);
			Assert.Null(AllianceManager.CurrentAlliance);
			Assert.Equal(new[] { "200" }, club.Roles.Keys);
			Assert.Equal("LEADER", club.Roles["200"]);
		}

		[Fact]
		public void InviteOpensTheFriendsConnectDialogAndOnceConnectedTheFriendSelector()
		{
			Boot();
			SocialGraph graph = SVGameManager.Instance.Server.Social;
			graph.SetPlayer(new PlayerProfile { Id = "202", Name = "Cy", Level = 4 });
			graph.MakeFriends(SVGameManager.PlayerIDString, "202");
			graph.LinkAccount(SVGameManager.PlayerIDString, (int)Wellezo.Core.Util.Snid.Facebook, "fb_me");
			// The device's Facebook user is the account linked to the player.
			FB.SetDeviceUser(graph, "fb_me");
			BeachClubInfoContents info = OpenMyClub(out Club club);
			// Before Facebook is authenticated, Invite opens the friends connect dialog.
			Tap(info, "InviteButton");
			var connect = SVUIManager.Instance.GetOpenDialogByType<FriendsConnectDialog>();
			UICamera.Notify(connect.transform.Find("FacebookIncentiveButton").gameObject, "OnClick", null);
			// Waits, within a bound of 30, for the login that the incentive button starts.
			Assert.True(EngineLoop.RunUntil(() => SocialManager.IsFacebookAuthenticated, 30));

			Tap(info, "InviteButton");
			// Once connected, Invite opens the friend selector with Cy, the only friend, as its
			// sole candidate.
			Assert.Equal(new[] { "202" }, SVUIManager.Instance.GetOpenDialogByType<MFSMainDialog>().Candidates);
		}

		[Fact]
		public void BlockingAMemberHidesTheirClubChatMessages()
		{
			Boot();
			BeachClubMemberInfoCell ann = OpenMyClub(out Club club).GetComponentsInChildren<BeachClubMemberInfoCell>().Single(c => c.MemberName == "Ann");
			Tap(ann, "BlockButton");
			// Block asks first. After Confirm, the cell offers unblock and the chat hides messages
			// from Ann's id.
			Assert.Equal("Hide this farmer's messages in the club chat?", Object.FindObjectsOfType<SVGenericMultifunctionDialog>().Last().Label("Body").text);
			Confirm();
			Assert.Equal("AllianceCommon_Unblock", ann.BlockedLocKey);
			Assert.True(AllianceChatManager.ChatConversation.ArePlayerIdMessagesHidden("200"));
		}
	}
}
