using System.Linq;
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
			var dialog = Object.FindObjectsOfType<SVGenericMultifunctionDialog>().Last();
			dialog.Press(1);
			EngineLoop.RunFrames(1);
			Assert.False(dialog.IsWaiting);
			dialog.Press(0);
		}

		/// <summary>Taps the button of that name inside the screen.</summary>
		static void Tap(Component screen, string button)
		{
			UICamera.Notify(screen.transform.Find(button).gameObject, "OnClick", null);
		}

		[Fact]
		public void MyClubListsMembersWithRolesTheLeaderPromotesDemotesAndKicksAndLeaving()
		{
			Boot();
			SVEngineNotifications.RaiseResourceChanged("player", SVLevelManager.XpItemId, 35, 35);
			GameServer server = SVGameManager.Instance.Server;
			server.Social.SetPlayer(new PlayerProfile { Id = "200", Name = "Ann", Level = 5 });
			server.Social.SetPlayer(new PlayerProfile { Id = "201", Name = "Bob", Level = 6 });
			var club = new Club { Name = "Sandy Toes", Language = "en_US" };
			server.Guilds.Create(SVGameManager.PlayerIDString, club);
			server.Guilds.Join("200", club.Id, 5);
			server.Guilds.Join("201", club.Id, 6);
			AllianceManager.Refresh(null);
			UICamera.Notify(HUD.getHUDElementByName("Club"), "OnClick", null);
			EngineLoop.RunFrames(30);
			var dialog = SVUIManager.Instance.GetOpenDialogByType<BeachClubDialog>();
			Tap(dialog, "MyClubTab");
			EngineLoop.RunFrames(2);

			var info = dialog.GetComponentInChildren<BeachClubInfoContents>();
			Assert.Equal(BeachClubInfoContents.ViewState.Ready, info.CurrentState);
			Assert.True(info.IsPlayerLeader);
			BeachClubMemberInfoCell[] cells = info.GetComponentsInChildren<BeachClubMemberInfoCell>();
			Assert.Equal(new[] { "RichProfile_Guild_Leader", "RichProfile_Guild_Member", "RichProfile_Guild_Member" }, cells.Select(c => c.RoleLocKey));
			BeachClubMemberInfoCell ann = cells.Single(c => c.MemberName == "Ann");
			Assert.Equal(5, ann.Level);

			Tap(ann, "PromoteButton");
			Confirm();
			Assert.Equal("MODERATOR", club.Roles["200"]);
			ann = info.GetComponentsInChildren<BeachClubMemberInfoCell>().Single(c => c.MemberName == "Ann");
			Assert.Equal("RichProfile_Guild_Moderator", ann.RoleLocKey);
			Tap(ann, "DemoteButton");
			Confirm();
			Assert.Equal("MEMBER", club.Roles["200"]);

			Tap(info.GetComponentsInChildren<BeachClubMemberInfoCell>().Single(c => c.MemberName == "Bob"), "KickButton");
			Confirm();
			Assert.False(club.Roles.ContainsKey("201"));
			EngineLoop.RunFrames(2);
			Assert.Equal(new[] { SVGameManager.PlayerIDString, "Ann" }, info.GetComponentsInChildren<BeachClubMemberInfoCell>().Select(c => c.IsPlayer ? SVGameManager.PlayerIDString : c.MemberName));

			Tap(info, "LeaveButton");
			Object.FindObjectsOfType<SVGenericMultifunctionDialog>().Last().Press(1);
			Assert.Null(AllianceManager.CurrentAlliance);
			Assert.Equal(new[] { "200" }, club.Roles.Keys);
			Assert.Equal("LEADER", club.Roles["200"]);
		}
	}
}
