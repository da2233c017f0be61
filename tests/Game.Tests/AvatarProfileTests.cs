/*
 * Drives the HUD's avatar card end to end in the booted game. It covers a friend's profile picture
 * in the social center, buying and equipping avatars in the picker and keeping the choice over a
 * restart, the social center action, and what happens offline. Every test boots the game, taps
 * through dialogs by sending OnClick to their objects, and steps frames so dialogs open or close
 * before they are looked up. OpenAvatarCard is shared: it taps the HUD's AvatarRepop element and
 * returns the card that the later taps start from.
 */
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class AvatarProfileTests : EngineTest
	{
		[Fact]
		public void TheFriendsOnTheGameServerShowTheirLevelPictureAndClubInTheProfilePicture()
		{
			Boot();
			// Seeds the server's social graph with the player, with Ann (level, picture and club)
			// and with Bob, who is never made a friend.
			SocialGraph social = SVGameManager.Instance.Server.Social;
			string me = SVGameManager.PlayerIDString;
			social.SetPlayer(new PlayerProfile { Id = me, Name = "Me" });
			social.SetPlayer(new PlayerProfile { Id = "42", Name = "Ann", Level = 7, Picture = "pic_ann", GuildId = "club_1" });
			social.SetPlayer(new PlayerProfile { Id = "43", Name = "Bob", Level = 3 });
			// Ann's GuildId points at this club, and its Banner is the value the picture's club
			// icon is compared with.
			social.SetClub(new Club { Id = "club_1", Banner = "flag_03" });
			social.MakeFriends(me, "42");
			// The player's account is linked on the same network id that the client then connects
			// with.
			social.LinkAccount(me, (int)Wellezo.Core.Util.Snid.WellezoWithFriends, "acct");
			SocialManager.Instance.Connect(Wellezo.Core.Util.Snid.WellezoWithFriends);

			Tap(OpenAvatarCard().transform.Find("ProfileButton"));
			EngineLoop.RunFrames(1);
			// Single fails unless exactly one friend picture is built, so Bob, who isn't a friend,
			// must not get one.
			var picture = SVUIManager.Instance.GetOpenDialogByType<SocialCenterDialog>().GetComponentsInChildren<FriendProfileImageViewModel>().Single();

			Assert.Equal(7, picture.getLevel);
			Assert.Equal("pic_ann", picture.getAvatarURL);
			Assert.True(picture.isFriend);
			Assert.Equal(string.Empty, picture.getClubIcon);
			Assert.Equal("flag_03", picture.getClubIcon);
		}

		/// <summary>The player taps the HUD's button to the avatar's message-of-the-day card.</summary>
		internal static AvatarMOTDViewModel OpenAvatarCard()
		{
			UICamera.Notify(HUD.getHUDElementByName("AvatarRepop"), "OnClick", null);
			// The frame step lets the dialog open before it is looked up.
			EngineLoop.RunFrames(1);
			return SVUIManager.Instance.GetOpenDialogByType<AvatarMOTDViewModel>();
		}

		static void Tap(Component button)
		{
			// Transform.Find returns null for a missing child, so a wrong button name fails here
			// with a null reference rather than at an assertion.
			UICamera.Notify(button.gameObject, "OnClick", null);
		}

		[Fact]
		public void TheAvatarCardOpensThePickerWhereABoughtAvatarIsEquippedAndKeptOverARestart()
		{
			Boot();
			Tap(OpenAvatarCard().transform.Find("EditButton"));
			EngineLoop.RunFrames(1);
			// After the edit button, no MOTD main dialog remains open and the picker is the dialog
			// shown.
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<MotdMainDialog>());
			var picker = SVUIManager.Instance.GetOpenDialogByType<AvatarCustomizationViewModel>();
			AvatarCardViewModel[] cards = picker.GetComponentsInChildren<AvatarCardViewModel>();
			// The picker lists exactly three cards in this order, so farmer and captain are taken
			// by index.
			Assert.Equal(new[] { "Avatar_default", "Avatar_farmer", "Avatar_captain" }, System.Array.ConvertAll(cards, c => c.avatar.id));
			AvatarCardViewModel farmer = cards[1], captain = cards[2];

			// The captain asks for a confirming tap, yet one tap already moves it to BOUGHT.
			Assert.True(captain.NeedButtonConfirm);
			Tap(captain);
			Assert.Equal(CustomAvatar.AVATARSTATE.BOUGHT, captain.GetState);
			// Farmer is tapped twice. Afterwards it is the current avatar with its background, and
			// the coin count reads 150.
			Tap(farmer);
			Tap(farmer);
			Assert.Equal(150, InventoryHelper.Currency.GetCount("coins"));
			Assert.True(farmer.IsCurrent);
			Assert.Equal("avatar_bg_01", farmer.GetBackgroundSprite);
			picker.GetComponent<SVDialog>().CloseDialog();
			EngineLoop.RunFrames(1);
			// Closing the picker leaves the rich profile dialog open.
			Assert.NotNull(SVUIManager.Instance.GetOpenDialogByType<RichProfileDialog>());

			// Resetting the loop and booting again checks what was kept: the farmer as the
			// player's avatar, the default still unlocked, and the same 150 coins.
			EngineLoop.Reset();
			Boot();
			Assert.Equal("Avatar_farmer", SocialManager.Instance.PlayerAsFriend.AvatarId);
			Assert.Equal(CustomAvatar.AVATARSTATE.UNLOCKED, AvatarManager.Instance.GetAvatarById("Avatar_default").State);
			Assert.Equal(150, InventoryHelper.Currency.GetCount("coins"));
		}

		[Fact]
		public void TheOpenSocialCenterActionOpensTheCommunityDialogOnItsTabAndCompletes()
		{
			Boot();
			// A one-step script whose action opens the community dialog; param1 names the tab it
			// selects.
			var script = new SVActionSequence("Social", new[] { new SVProtoAction { actionType = "OpenSocialCenterAction", param1 = "friends" } });

			script.Update();
			EngineLoop.RunFrames(1);

			// One Update and one frame are enough for the action to complete.
			Assert.True(script.IsComplete);
			Assert.Equal("friends", SVUIManager.Instance.GetOpenDialogByType<CommunityDialog>().SelectedTab);
		}

		[Fact]
		public void OfflineThePickerClosesAndNeitherItNorTheSocialCenterOpensButTheNoConnectionToasterShows()
		{
			Boot();
			Tap(OpenAvatarCard().transform.Find("EditButton"));
			EngineLoop.RunFrames(1);
			Assert.NotNull(SVUIManager.Instance.GetOpenDialogByType<AvatarCustomizationViewModel>());

			// Taking the server offline closes the open picker within one frame.
			SVGameManager.Instance.Server.Online = false;
			EngineLoop.RunFrames(1);
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<AvatarCustomizationViewModel>());
			SVUIManager.Instance.CloseAllDialogs();
			Tap(OpenAvatarCard().transform.Find("EditButton"));
			var script = new SVActionSequence("Social", new[] { new SVProtoAction { actionType = "OpenSocialCenterAction", param1 = "friends" } });
			script.Update();
			// Twenty frames give the picker and the action time to open; neither does, and the
			// script stays incomplete.
			EngineLoop.RunFrames(20);

			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<AvatarCustomizationViewModel>());
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<CommunityDialog>());
			Assert.False(script.IsComplete);
			// Toasters are matched on their label text, so only the no-connection message counts,
			// and it must have shown exactly twice.
			Assert.Equal(2, SVToaster.Shown.Count(t => t.GetComponentInChildren<UILabel>().text == "The farm can't reach the servers. Try again later."));
		}
	}
}
