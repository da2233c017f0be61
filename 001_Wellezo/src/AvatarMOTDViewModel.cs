/*
 * Drives an avatar message-of-the-day card for the local player. Start captures the player as a
 * Friend, and the CTA, edit and close handlers open the social center, profile or customization
 * dialogs before closing the card. The card may be hosted by its own SVDialog or inside a
 * MotdMainDialog, and each handler closes whichever host is present. Editing subscribes to
 * dialog-close notifications so the profile picture can refresh after customization closes; that
 * subscription is removed on destroy.
 */
using UnityEngine;
using Zervenue;
using SimpleJSON;
using Legacy.Wellezo.Dravalin;
using Legacy.Wellezo.Dravalin.ZLocalization;
using com.wellezo.livestream.gateway;

public class AvatarMOTDViewModel : ViewModelBase, IMotdData
{
	private Friend _friend = null;
	public ProtoMotd _MotdData;
	public MotdMainDialog MotdMainDialog { get; set; }

	public ProtoMotd MotdData
	{
		get { return _MotdData; }
		set { _MotdData = value; }
	}

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
	}

	public void Start()
	{
		_friend = SocialManager.Instance.PlayerAsFriend;
		Initialize(null, null);
	}

	public void OnCTAClick()
	{
		// open Social Center dialog
		SocialCenterDialog dialog = SVUIManager.Instance.OpenCustomDialog<SocialCenterDialog>();
		
		if(dialog != null){
			dialog.Initialize(this, null);
		}
		
		// open RichProfile, it will be hiden by social center
		RichProfileDialog profile_dialog = SVUIManager.Instance.OpenCustomDialog<RichProfileDialog>();
		if(profile_dialog != null) {
			profile_dialog.Initialize(dialog, SocialManager.Instance.PlayerAsFriend);
		}

		SVDialog motdDialog = GetComponent<SVDialog>();
		if (motdDialog == null)
		{
			if (MotdMainDialog != null)
			{
				SVUIManager.Instance.CloseDialog(MotdMainDialog.gameObject, false);
			}
		}
		else
		{
			SVUIManager.Instance.CloseDialog(this.gameObject, false);
		}
	}

	public void OnEditClick()
	{
		// Check for net connection and advice to try
		// again later.
		if (SocialManager.FastConnectivityCheck())
		{
			// open Customization dialog
			var dialog = SVUIManager.Instance.OpenCustomDialog<AvatarCustomizationViewModel>();
			if (dialog != null)
			{
				// Removing before adding keeps a single subscription even if edit is tapped
				// repeatedly, so UpdateProfilePicture runs once per close.
				SVEngineNotifications.UICloseDialog -= UpdateProfilePicture;
				SVEngineNotifications.UICloseDialog += UpdateProfilePicture;
				dialog.Initialize(null);
			}

			SVDialog motdDialog = GetComponent<SVDialog>();
			if (motdDialog == null)
			{
				if (MotdMainDialog != null)
				{
					SVUIManager.Instance.CloseDialog(MotdMainDialog.gameObject, false);
				}
			}
			else
			{
				SVUIManager.Instance.CloseDialog(this.gameObject, false);
			}
		}
		else
		{
			// Support util, show proper toaster
            ToasterHelper.WaitAndShowMDSToaster(0.25f, 5f);
		}
	}

	public void OnCloseClick()
	{
		SVDialog motdDialog = GetComponent<SVDialog>();
		if (motdDialog == null)
		{
			if (MotdMainDialog != null)
			{
				SVUIManager.Instance.CloseDialog(MotdMainDialog.gameObject, false);
			}
		}
		else
		{
			SVUIManager.Instance.CloseDialog(this.gameObject, false);
		}
	}

	private void UpdateProfilePicture(string dialogId)
	{
		// The handler receives every dialog close, so it acts only on the customization dialog's
		// id.
		if (dialogId == "AvatarCustomization")
		{
			// if this is for changing our own pic, repopulate the avatar pic and padding, badges
			if (_friend.PlayerID == SVGameManager.PlayerIDString)
			{
				// Re-reading PlayerAsFriend picks up the newly chosen avatar, and notifying
				// "Friend" lets bindings refresh.
				_friend = SocialManager.Instance.PlayerAsFriend;
				NotifyPropertyChanged("Friend");
			}
			MaskedProfilePicture pic = GetComponentInChildren<MaskedProfilePicture>();
			if (pic != null)
			{
				if (_friend.IsUsingCustomAvatar())
				{
					pic.SetBackgroundSprite("avatar_bg_01");
				}
				else
				{
					// Non-custom avatars get the plain square background plus a shadow; custom
					// ones only swap the background.
					pic.SetBackgroundSprite("square_4x4");
					pic.SetShadow(true);
				}
			}
		}
	}

	public Friend Friend
	{
		get
		{
			return _friend;
		}
	}

	public string ActualName
	{
		get
		{
			string name = _friend.AnonymousName;
			if (string.IsNullOrEmpty(name))
			{
				// With no anonymous name, falls back to the localized "Me" string from the Dialogs
				// table.
				name = ZLoc.T("Dialogs", "Me");
			}
			return name;
		}
	}

	public int Level
	{
		get
		{
			if( _friend != null )
				return _friend.Level;
			
			// Level reports 1 while _friend is still null, which is the case before Start runs.
			return 1;
		}
	}

	protected override void OnDestroy()
	{
		SVEngineNotifications.UICloseDialog -= UpdateProfilePicture;
		base.OnDestroy();
	}
}
