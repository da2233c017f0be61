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
			Boot();
			SocialGraph graph = SVGameManager.Instance.Server.Social;
			if (linked)
			{
				graph.LinkAccount(SVGameManager.PlayerIDString, (int)Snid.Facebook, "fb_me");
			}
			FB.SetDeviceUser(graph, "fb_me");
			return graph;
		}

		[Fact]
		public void TheFacebookButtonConnectsLogsOutAndShowsTheOfflineToaster()
		{
			BootWithFacebookUser(true);
			var button = new GameObject("FacebookButton");
			var label = button.AddComponent<UILabel>();
			var connect = button.AddComponent<ButtonConnectToFacebook>();
			connect.buttonLabel = label;
			connect.incentivizedGroup = new GameObject("Incentive");
			EngineLoop.RunFrames(1);
			Assert.Equal("Connect for 10 crowns", label.text);

			UICamera.Notify(button, "OnClick", null);
			Assert.True(EngineLoop.RunUntil(() => SocialManager.IsFacebookAuthenticated, 30));
			EngineLoop.RunFrames(1);
			Assert.Equal("Log out", label.text);
			Assert.True(FB.IsLoggedIn);

			UICamera.Notify(button, "OnClick", null);
			EngineLoop.RunFrames(2);
			Assert.False(SocialManager.IsFacebookAuthenticated);
			Assert.False(FB.IsLoggedIn);
			Assert.Equal("Connect", label.text);

			SVGameManager.Instance.Server.Online = false;
			UICamera.Notify(button, "OnClick", null);
			EngineLoop.RunFrames(30);
			Assert.False(SocialManager.IsFacebookAuthenticated);
			Assert.Equal("The farm can't reach the servers. Try again later.", SVToaster.Shown.Single().GetComponentInChildren<UILabel>(true).text);
		}

		[Fact]
		public void AFacebookConnectWithoutALinkedAccountIsRefused()
		{
			BootWithFacebookUser(false);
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
			Assert.Null(SocialManager.Instance.GetFriendByPID("300"));
		}
	}
}
