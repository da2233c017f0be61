using Zervenue;
using UnityEngine;

/// <summary>
/// Card for one avatar; the avatar id must be the first model, and every property assumes avatar is
/// set.
/// </summary>
public class AvatarCardViewModel : ViewModelBase {

	public CustomAvatar avatar;

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		if(models != null && models.Length > 0)
		{
			// If the id is unknown or models[0] is not a string, the next line dereferences
			// whatever GetAvatarById returned.
			avatar = AvatarManager.Instance.GetAvatarById(models[0] as string);
			avatar.StateChanged += OnStateChange;
		}
		base.Initialize(parent, models);
	}

	public string GetSprite
	{
		get
		{
			// The default avatar has no fixed icon; it uses the per-player mapped picture instead.
			if(avatar.id == "Avatar_default")
				return GetDefaultSpriteIcon;

			return avatar.Icon;
		}
	}

	public string GetCurrency
	{
		get
		{
			if(avatar.CurrencyItem != null)
			{
				return avatar.CurrencyItem.id;
			}

			return string.Empty;
		}
	}

	public string GetCurrencySprite
	{
		get
		{
			if(avatar.CurrencyItem != null)
			{
				return avatar.CurrencyItem.icon;
			}
			
			return string.Empty;
		}
	}

	public int GetPrice
	{
		get
		{
			return avatar.Amount;
		}
	}

	public bool IsCurrent
	{
		get
		{
			return avatar.State == CustomAvatar.AVATARSTATE.SELECTED;
		}
	}

	public bool IsUnlocked
	{
		get
		{
			return avatar.State == CustomAvatar.AVATARSTATE.UNLOCKED;
		}
	}

	public CustomAvatar.AVATARSTATE GetState
	{
		get
		{
			return avatar.State;
		}
	}

	public bool IsDefault
	{
		get
		{
			return (avatar.id == "Avatar_default");
		}
	}

	public Friend SelfAsFriend
	{
		get
		{
			return AvatarManager.Instance.SelfAsFriend;
		}
	}

	public string GetBackgroundSprite
	{
		get
		{
			var friend = this.SelfAsFriend;
			if (friend != null)
			{
				if (friend.IsUsingCustomAvatar())
				{
					return "avatar_bg_01";
				}
			}
			return null;
		}
	}

	public string GetDefaultSpriteIcon
	{
		get
		{
			var friend = this.SelfAsFriend;
			if (friend != null)
			{
				return Friend.GetMappedDefaultPictureIcon(friend.PlayerID);
			}
			return null;
		}
	}

    public bool IsFBConnectedAndDefault
    {
        get
        {
            return SocialManager.IsFacebookAuthenticated
                && this.IsDefault;
        }
    }

    /// <summary>
    /// Tracks whether or not this avatar needs a "Tap Again to Confirm" Button.
    /// This button is used to prevent someone from accidentially buying a new avatar
    /// when they don't mean to.
    /// </summary>
    public bool NeedButtonConfirm
    {
        get
        {
            // Confirmation is only needed for avatars in the BOUGHT state that are priced in hard
            // currency.
            return this.avatar.State == CustomAvatar.AVATARSTATE.BOUGHT
                && this.GetCurrency == GameProtoDatabase.GetHardCostCurrencyName();
        }
    }

	/// <summary>
	/// This is the main button for all avatar cards. When Tapped, it will open the purchase dialog
	/// if it is not unlocked, and it will equip and save the player's avatar selection if it is unlocked.
	/// </summary>
	public void OnButtonTap()
	{
		// BOUGHT goes through the purchase flow; every other state, including SELECTED, just
		// equips the avatar.
		if(avatar.State == CustomAvatar.AVATARSTATE.BOUGHT)
		{
			AvatarManager.Instance.PurchaseAvatar(avatar);
		}
		else
		{
			AvatarManager.Instance.SetAvatar(avatar);
		}
	}

	/// <summary>
	/// Only GetState and NeedButtonConfirm are re-raised, so bindings on IsCurrent or IsUnlocked do
	/// not refresh on a state change.
	/// </summary>
	public void OnStateChange()
	{
		NotifyPropertyChanged("GetState");
        NotifyPropertyChanged("NeedButtonConfirm");
	}

	protected override void OnDestroy()
	{
		avatar.StateChanged -= OnStateChange;
	}
}
