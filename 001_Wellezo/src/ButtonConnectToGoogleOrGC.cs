/*
 * Drives a Google Games login or logout button. Every frame it shows the Google+ icon, which in
 * turn makes the offset label the active text label instead of the centered one. It then sets that
 * label to logout or login text based on either Google authentication flag. On action it shows a
 * toaster when offline, logs out when authenticated, and otherwise closes the parent dialog and
 * connects through the social manager with the callback.
 */
using System;
using Legacy.Wellezo.Dravalin;
using Legacy.Wellezo.Dravalin.ZLocalization;
using UnityEngine;

public class ButtonConnectToGoogleOrGC : SVButtonAction
{
	public SVDialog parentDialog;
	public UILabel centeredLabel;	// normal == horizontal + vertical center
	public UILabel iconOffsetLabel;	// vertical center only
	public GameObject googlePlusIcon;
	public Action<bool> callback;

	/// <summary>
	/// The label is chosen from the icon's activeSelf at the moment of reading, so showIcon calls
	/// change which label this returns.
	/// </summary>
	private UILabel buttonLabel
	{
		get
		{
			// Determine which label to us depending on the existence of
			// our google+ icon.
			return (googlePlusIcon != null && googlePlusIcon.activeSelf) ? iconOffsetLabel
																	     : centeredLabel;
		}
	}

	private void Start()
	{
		Update();
	}

	private void Update()
	{
		if (buttonLabel == null)
		{
			return;
		}

		showIcon(true);

		if (IsPlatformAuthenticated())
		{
			buttonLabel.text = GetButtonLogoutText();
		}
		else
		{
			buttonLabel.text = GetButtonLoginText();
		}
	}

	private void showIcon(bool show)
	{
		if (googlePlusIcon != null) {
			googlePlusIcon.SetActive(show);
		} else {
			// With no icon assigned, show is forced to false, so the centered label is shown and
			// the offset label hidden, which matches what buttonLabel returns in that case.
			show = false;
		}
		
		if (centeredLabel != null)
		{
			centeredLabel.gameObject.SetActive(!show);
		}
		
		if (iconOffsetLabel != null)
		{
			iconOffsetLabel.gameObject.SetActive(show);
		}
	}

	protected override void PerformAction()
	{
		base.PerformAction();

		if (!NetStatus.IsOnline())
		{
			ToasterHelper.ShowMDSToaster(5f);
			return;
		}

		// Are we connected to Google?
		if (IsPlatformAuthenticated())
		{
			SocialManager.Logout(GetPlatformSNID());
		}
		else
		{
			// Close our parent
			if (parentDialog != null)
			{
				SVUIManager.Instance.CloseDialog(parentDialog.gameObject);
			}

			// Make sure we created a MonoBehavior for this DLL first
			SocialManager socialManager = SocialManager.Instance;
			if (socialManager != null)
			{
				socialManager.Connect(GetPlatformSNID(), callback);
			}
		}
	}

	private string GetButtonLogoutText()
	{
		return ZLoc.T("Dialogs", "Google_Logout_Button", null);
	}

	private string GetButtonLoginText()
	{
		return ZLoc.T("Dialogs", "Google_Login_Button", null);
	}

	private ZDKSNID GetPlatformSNID()
	{
		return ZDKSNID.GoogleGames;
	}

	private bool IsPlatformAuthenticated()
	{
		// Either flag counts as authenticated, while logout and connect both use GoogleGames.
		return SocialManager.IsGooglePlayAuthenticated || SocialManager.IsGoogleGamesAuthenticated;
	}
}
