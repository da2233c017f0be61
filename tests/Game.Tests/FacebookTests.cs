/*
 * Tests connecting to Facebook against an in-process social graph. Each test boots the game and
 * points the Facebook SDK's device user at "fb_me". It then adds players, friendships and linked
 * accounts to the graph and connects, either through the friends-connect screen or through
 * SocialManager.Connect. The tests check authentication, which friends are found, and that the
 * connect incentive pays cash only the first time.
 */
using System.Linq;
using Facebook.Unity;
using GameServerStandIn;
using UnityEngine;
using Xunit;
using Snid = Wellezo.Core.Util.Snid;

namespace Game.Tests
{
	public class FacebookTests : EngineTest
	{
		/// <summary>Boots the game with the player's Facebook account "fb_me" at the device.</summary>
		private static SocialGraph BootWithFacebookUser(bool linked)
		{
			// Boot must come first, so that SVGameManager.Instance and its server's social graph
			// exist before they are read.
			Boot();
			SocialGraph graph = SVGameManager.Instance.Server.Social;
			if (linked)
			{
				// This links the player's id to the Facebook id "fb_me"; the test that passes
				// false expects its connect to be refused.
				graph.LinkAccount(SVGameManager.PlayerIDString, (int)Snid.Facebook, "fb_me");
			}
			FB.SetDeviceUser(graph, "fb_me");
			return graph;
		}

		/// <summary>The player taps the HUD's button to the friends-connect screen.</summary>
		private static FriendsConnectDialog OpenFriendsConnect()
		{
			UICamera.Notify(HUD.getHUDElementByName("FriendsConnect"), "OnClick", null);
			// Two frames let the dialog open before it is looked up.
			EngineLoop.RunFrames(2);
			return SVUIManager.Instance.GetOpenDialogByType<FriendsConnectDialog>();
		}

		[Fact]
		public void TheFriendsConnectScreensFacebookButtonConnectsListsTheFriendsAndPaysTheIncentiveOnce()
		{
			SocialGraph graph = BootWithFacebookUser(true);
			graph.SetPlayer(new PlayerProfile { Id = "200", Name = "Rosa", Level = 7 });
			graph.MakeFriends(SVGameManager.PlayerIDString, "200");
			graph.LinkAccount("200", (int)Snid.Facebook, "fb_rosa");
			Transform screen = OpenFriendsConnect().transform;
			GameObject incentive = screen.Find("FacebookIncentiveButton").gameObject;
			Assert.Equal("Connect for 10 crowns", incentive.GetComponentInChildren<UILabel>().text);
			// Before the first connect, only the incentive button is shown and the plain button is
			// hidden.
			Assert.False(screen.Find("FacebookButton").gameObject.activeSelf);

			UICamera.Notify(incentive, "OnClick", null);
			// Connecting completes over several frames, so the test polls for up to 30 frames.
			Assert.True(EngineLoop.RunUntil(() => SocialManager.IsFacebookAuthenticated, 30));
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<FriendsConnectDialog>());
			Assert.Equal("Rosa", SocialManager.Instance.GetFriendByPID("200").FarmName);
			// The exact count of 10 means the fresh boot holds no cash, so all of it comes from
			// the incentive.
			Assert.Equal(10, InventoryHelper.Currency.GetCount("cash"));

			// After a logout the screen is expected to show the plain button instead of the
			// incentive. A reconnect through it must leave cash at 10.
			SocialManager.Logout(Snid.Facebook);
			screen = OpenFriendsConnect().transform;
			Assert.False(screen.Find("FacebookIncentiveButton").gameObject.activeSelf);
			GameObject plain = screen.Find("FacebookButton").gameObject;
			Assert.Equal("Connect", plain.GetComponentInChildren<UILabel>().text);
			UICamera.Notify(plain, "OnClick", null);
			Assert.True(EngineLoop.RunUntil(() => SocialManager.IsFacebookAuthenticated, 30));
			Assert.Equal(10, InventoryHelper.Currency.GetCount("cash"));
		}

		[Fact]
		public void AfterARestartTheSocialCenterOpenedFromTheAvatarCardListsTheFacebookFriends()
		{
			SocialGraph graph = BootWithFacebookUser(true);
			graph.SetPlayer(new PlayerProfile { Id = "200", Name = "Rosa", Level = 7 });
			graph.MakeFriends(SVGameManager.PlayerIDString, "200");
			graph.LinkAccount("200", (int)Snid.Facebook, "fb_rosa");
			UICamera.Notify(OpenFriendsConnect().transform.Find("FacebookIncentiveButton").gameObject, "OnClick", null);
			Assert.True(EngineLoop.RunUntil(() => SocialManager.IsFacebookAuthenticated, 30));

			// Quit, Reset and Boot start the game again with no new connect, so the friend list
			// must come back after the restart.
			EngineLoop.Quit();
			EngineLoop.Reset();
			Boot();
			UICamera.Notify(AvatarProfileTests.OpenAvatarCard().transform.Find("ProfileButton").gameObject, "OnClick", null);
			EngineLoop.RunFrames(1);

			// Only Rosa's cell, at level 7, is expected among the social centre's friend cells.
			Assert.Equal(new[] { 7 }, SVUIManager.Instance.GetOpenDialogByType<SocialCenterDialog>().GetComponentsInChildren<FriendProfileImageViewModel>().Select(cell => cell.getLevel));
		}

		[Fact]
		public void AFacebookConnectWithoutALinkedAccountIsRefused()
		{
			BootWithFacebookUser(false);
			// The nullable flag tells "callback not called yet" apart from a false result.
			bool? result = null;
			SocialManager.Instance.Connect(Snid.Facebook, success => result = success);

			Assert.True(EngineLoop.RunUntil(() => result.HasValue, 30));
			Assert.False(result.Value);
			Assert.False(SocialManager.IsFacebookAuthenticated);
		}

		[Fact]
		public void AConnectedPlayersFacebookFriendIsFoundByPlayerId()
		{
			SocialGraph graph = BootWithFacebookUser(true);
			graph.SetPlayer(new PlayerProfile { Id = "200", Name = "Rosa", Level = 7 });
			graph.SetPlayer(new PlayerProfile { Id = "300", Name = "Tom", Level = 3 });
			graph.MakeFriends(SVGameManager.PlayerIDString, "200");
			graph.MakeFriends(SVGameManager.PlayerIDString, "300");
			graph.LinkAccount("200", (int)Snid.Facebook, "fb_rosa");

			bool? result = null;
			SocialManager.Instance.Connect(Snid.Facebook, success => result = success);
			Assert.True(EngineLoop.RunUntil(() => result.HasValue, 30));

			Assert.True(result.Value);
			Friend rosa = SocialManager.Instance.GetFriendByPID("200");
			Assert.Equal("Rosa", rosa.FarmName);
			Assert.Equal(7, rosa.Level);
			// Tom is a friend in the graph but has no linked Facebook account, so he is not
			// expected among the friends.
			Assert.Null(SocialManager.Instance.GetFriendByPID("300"));
		}
	}
}
