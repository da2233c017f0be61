using TwitterStandIn;
using UnityEngine;
using Wellezo.Core.Util;
using Xunit;

namespace Game.Tests
{
	public class SocialConnectTests : EngineTest
	{
		static T AddButton<T>(GameObject parent = null) where T : SVButtonAction
		{
			return NGUITools.AddChild(parent).AddComponent<T>();
		}

		static void Tap(Component button)
		{
			UICamera.Notify(button.gameObject, "OnClick", null);
		}

		static void LinkAccount(Snid network, string accountId)
		{
			SVGameManager.Instance.Server.Social.LinkAccount(SVGameManager.PlayerIDString, (int)network, accountId);
		}

		[Fact]
		public void TheTwitterButtonConnectsThroughTwitterSignInKeepsTheTokenAndLogsOut()
		{
			Boot();
			var twitter = AddButton<ButtonConnectToTwitter>();
			UILabel label = twitter.buttonLabel = twitter.gameObject.AddComponent<UILabel>();
			twitter.button = twitter.gameObject.AddComponent<UIButton>();
			EngineLoop.RunFrames(1);
			Assert.Equal("Connect Twitter", label.text);

			Tap(twitter);
			Assert.Equal("Connect Twitter", label.text);

			TwitterSignIn.PendingUser = new TwitterSession { UserId = "tw_1", AccessToken = "token_1" };
			Tap(twitter);
			Assert.Equal("Log out of Twitter", label.text);
			Assert.True(TwitterManager.Instance.HasCachedAccessToken());
			Assert.True(twitter.button.isEnabled);
			EngineLoop.RunFrames(1);

			EngineLoop.Reset();
			Boot();
			twitter = AddButton<ButtonConnectToTwitter>();
			label = twitter.buttonLabel = twitter.gameObject.AddComponent<UILabel>();
			EngineLoop.RunFrames(1);
			Assert.Equal("Log out of Twitter", label.text);

			Tap(twitter);
			Assert.Equal("Connect Twitter", label.text);
			Assert.False(TwitterManager.Instance.HasCachedAccessToken());
		}

		[Fact]
		public void TheGoogleButtonConnectsTheLinkedAccountShowsItAndASecondTapLogsOut()
		{
			Boot();
			var google = AddButton<ButtonConnectToGoogleOrGC>();
			UILabel label = google.centeredLabel = google.gameObject.AddComponent<UILabel>();
			bool? heard = null;
			google.callback = success => heard = success;
			EngineLoop.RunFrames(1);
			Assert.Equal("Sign in with Google", label.text);

			Tap(google);
			Assert.False(heard);
			Assert.False(SocialManager.IsGoogleGamesAuthenticated);

			LinkAccount(Snid.GoogleGames, "google_1");
			Tap(google);
			EngineLoop.RunFrames(1);
			Assert.True(heard);
			Assert.True(SocialManager.IsGoogleGamesAuthenticated);
			Assert.Equal("Sign out of Google", label.text);

			Tap(google);
			EngineLoop.RunFrames(1);
			Assert.False(SocialManager.IsGoogleGamesAuthenticated);
			Assert.Equal("Sign in with Google", label.text);
		}

		[Fact]
		public void TheWFNButtonClosesItsDialogAndConnectsTheFriendsNetwork()
		{
			Boot();
			LinkAccount(Snid.WellezoWithFriends, "wfn_1");
			GameObject dialog = SVUIManager.Instance.OpenDialogByName("UI-Prefabs/FriendsConnect");
			var wfn = AddButton<ButtonConnectToWFN>(dialog);
			wfn.parentDialog = dialog.GetComponent<SVDialog>();

			Tap(wfn);

			Assert.Empty(SVUIManager.Instance.GetOpenDialogs());
			Assert.True(SocialManager.IsConnected(Snid.WellezoWithFriends));
		}

		[Fact]
		public void OfflineTheConnectButtonsShowTheNoConnectionToasterAndConnectNothing()
		{
			Boot();
			LinkAccount(Snid.GoogleGames, "google_1");
			TwitterSignIn.PendingUser = new TwitterSession { UserId = "tw_1", AccessToken = "token_1" };
			SVGameManager.Instance.Server.Online = false;

			Tap(AddButton<ButtonConnectToTwitter>());
			Tap(AddButton<ButtonConnectToGooglePlay>());
			Tap(AddButton<ButtonConnectToGoogleOrGC>());

			Assert.Equal(3, SVToaster.Shown.Count);
			Assert.NotNull(TwitterSignIn.PendingUser);
			TwitterSignIn.PendingUser = null;
			Assert.False(TwitterManager.Instance.HasCachedAccessToken());
			Assert.False(SocialManager.IsGoogleGamesAuthenticated);
		}
	}
}
