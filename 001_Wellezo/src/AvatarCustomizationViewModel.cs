/*
 * Backs the avatar customization dialog: it lists avatar ids from AvatarManager, closes its own
 * dialog when a connection update fails the fast connectivity check, and reopens the player's rich
 * profile when destroyed.
 */
using UnityEngine;
using Zervenue;

public class AvatarCustomizationViewModel : ViewModelBase 
{
	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		NetStatus.ConnectionUpdated += OnConnectionUpdated;
	}

	public string[] GetAvailableAvatars
	{
		get
		{
			return AvatarManager.Instance.GetAvailableAvatarIds.ToArray();
		}
	}

	public void OnConnectionUpdated()
	{
		if(!SocialManager.FastConnectivityCheck())
		{
			SVDialog dialog = GetComponent<SVDialog>();
			if(dialog != null)
				dialog.CloseDialog(false, true);
		}
	}

	protected override void OnDestroy ()
	{
		NetStatus.ConnectionUpdated -= OnConnectionUpdated;
		// Every destroy requests the profile dialog, so leaving customization for any reason, lost
		// connectivity included, returns to the profile.
		RichProfileDialog profile_dialog = SVUIManager.Instance.OpenCustomDialog<RichProfileDialog>();
		if(profile_dialog != null) {
			profile_dialog.Initialize(null, SocialManager.Instance.PlayerAsFriend);
		}
		base.OnDestroy ();
	}
}
