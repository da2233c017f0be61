/*
 * Taps the connect buttons of the friends-connect dialog and checks how the Twitter, Google and
 * friends-network logins respond. Each check reopens the dialog from the HUD, because a tap can
 * close it. Linked accounts are set up on the server, and a pending Twitter session is placed
 * ahead of time, so that sign-in has something to find. Connected state is checked through the
 * social and Twitter managers and through the button labels. With the server offline, every button
 * shows a toaster and none of them connects.
 */
using TwitterStandIn;
using UnityEngine;
using Wellezo.Core.Util;
using Xunit;

namespace Game.Tests
{
	public class SocialConnectTests : EngineTest
	{
		/// <summary>The player taps the HUD's button to the friends-connect screen; gives its button of that name.</summary>
		static GameObject OpenAtButton(string button)
		{
			UICamera.Notify(HUD.getHUDElementByName("FriendsConnect"), "OnClick", null);
			// Two frames let the dialog open before its buttons are looked up.
			EngineLoop.RunFrames(2);
			return SVUIManager.Instance.GetOpenDialogByType<FriendsConnectDialog>().transform.Find(button).gameObject;
		}

		static void Tap(GameObject button)
		{
			UICamera.Notify(button, "OnClick", null);
		}

		static void LinkAccount(Snid network, string accountId)
		{
			// Records on the server that the player owns an account on the network, which a later
			// connect tap can then find.
			SVGameManager.Instance.Server.Social.LinkAccount(SVGameManager.PlayerIDString, (int)network, accountId);
		}

		[Fact]
		public void TheTwitterButtonConnectsThroughTwitterSignInKeepsTheTokenAndLogsOut()
		{
			Boot();
			GameObject twitter = OpenAtButton("TwitterButton");
			UILabel label = twitter.GetComponentInChildren<UILabel>();
			Assert.Equal("Connect Twitter", label.text);

			Tap(twitter);
			// With no pending Twitter session, the tap leaves the player disconnected.
			Assert.Equal("Connect Twitter", label.text);

			// The pending session is what the next Twitter sign-in receives.
			TwitterSignIn.PendingUser = new TwitterSession { UserId = "tw_1", AccessToken = "token_1" };
			Tap(twitter);
			Assert.Equal("Log out of Twitter", label.text);
			Assert.True(TwitterManager.Instance.HasCachedAccessToken());
			Assert.True(twitter.GetComponent<UIButton>().isEnabled);
			EngineLoop.RunFrames(1);

			// The reset and reboot show that the Twitter token and the logged-in label survive a
			// restart.
			EngineLoop.Reset();
			Boot();
			twitter = OpenAtButton("TwitterButton");
			label = twitter.GetComponentInChildren<UILabel>();
			Assert.Equal("Log out of Twitter", label.text);

			Tap(twitter);
			Assert.Equal("Connect Twitter", label.text);
			Assert.False(TwitterManager.Instance.HasCachedAccessToken());
		}

		[Fact]
		public void TheGoogleButtonConnectsTheLinkedAccountShowsItAndASecondTapLogsOut()
		{
			Boot();
			GameObject google = OpenAtButton("GoogleButton");
			Assert.Equal("Sign in with Google", google.transform.Find("IconLabel").GetComponent<UILabel>().text);

			Tap(google);
			EngineLoop.RunFrames(1);
			Assert.Empty(SVUIManager.Instance.GetOpenDialogs());
			// With no Google account linked, the tap closes the dialog but authenticates nothing.
			Assert.False(SocialManager.IsGoogleGamesAuthenticated);

			LinkAccount(Snid.GoogleGames, "google_1");
			// The dialog is reopened because the earlier tap closed it.
			Tap(OpenAtButton("GoogleButton"));
			EngineLoop.RunFrames(1);
			Assert.True(SocialManager.IsGoogleGamesAuthenticated);
			google = OpenAtButton("GoogleButton");
			Assert.Equal("Sign out of Google", google.transform.Find("IconLabel").GetComponent<UILabel>().text);

			Tap(google);
			EngineLoop.RunFrames(1);
			Assert.False(SocialManager.IsGoogleGamesAuthenticated);
			// The label on the same button switches back once the player signs out.
			Assert.Equal("Sign in with Google", google.transform.Find("IconLabel").GetComponent<UILabel>().text);
		}

		[Fact]
		public void TheWFNButtonClosesItsDialogAndConnectsTheFriendsNetwork()
		{
			Boot();
			// The account is linked first so the button's connect attempt can succeed.
			LinkAccount(Snid.WellezoWithFriends, "wfn_1");

			Tap(OpenAtButton("WFNButton"));
			EngineLoop.RunFrames(1);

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

			Tap(OpenAtButton("TwitterButton"));
			Tap(OpenAtButton("GoogleButton"));
			Tap(OpenAtButton("FacebookIncentiveButton"));
			EngineLoop.RunFrames(1);

			// One toaster for each of the three buttons tapped while offline.
			Assert.Equal(3, SVToaster.Shown.Count);
			// Offline, the Twitter button never takes the pending session.
			Assert.NotNull(TwitterSignIn.PendingUser);
			// The pending session lives on the type, so it is cleared here rather than left for
			// later sign-ins.
			TwitterSignIn.PendingUser = null;
			Assert.False(TwitterManager.Instance.HasCachedAccessToken());
			Assert.False(SocialManager.IsGoogleGamesAuthenticated);
			Assert.False(SocialManager.IsFacebookAuthenticated);
		}
	}
}
