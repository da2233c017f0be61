/*
 * Drives a Facebook connect or logout button. Every frame it picks the label text from the
 * authentication state and incentive eligibility, and toggles the crown icon and the incentivized
 * group. On action it shows a toaster when offline and logs out when authenticated. Otherwise it
 * flags and closes the parent dialog, can close all dialogs, asks the social manager to connect
 * with the callback, and records a stat count.
 */
using System;

using Legacy.Wellezo.Dravalin;
using Legacy.Wellezo.Dravalin.ZLocalization;

using UnityEngine;

public class ButtonConnectToFacebook : SVButtonAction
{
	public SVDialog parentDialog;
	public UILabel buttonLabel;
	public UISprite crownIcon;
	public bool forceCloseParentDialogs;

	public bool incentivizedVersion;
	public GameObject incentivizedGroup;
	public string StatsCounter;
	public string StatsKingdom;
	public string StatsPhylum;
	public string StatsClass;
	public string StatsFamily;
	public Action<bool> callback;

	private void Start()
	{
		// Start runs Update once so the label is correct before the first frame.
		Update();
	}

	private void Update()
	{
		if (buttonLabel == null)
		{
			return;
		}

		if (SocialManager.IsFacebookAuthenticated)
		{
			buttonLabel.text = ZLoc.T2("Dialogs", "FacebookConnect_Logout_Button", new object[0]);
		}
		else if (SocialManager.IsEligibleForFBIncentive())
		{
			// The crown amount is passed under the name "amount".
			buttonLabel.text = ZLoc.T2("Dialogs", "FacebookConnectIncentive_Button", new object[] { "amount", SocialManager.GetFBIncentiveCrownAmount() });
		}
		else
		{
			buttonLabel.text = ZLoc.T("Dialogs", "FacebookConnect_Button", null);
		}

		UpdateIncentivizedIcon();
	}

	private void UpdateIncentivizedIcon()
	{
		if (crownIcon != null)
		{
			crownIcon.gameObject.SetActive(SocialManager.IsEligibleForFBIncentive() && !SocialManager.IsFacebookAuthenticated);
		}

		GameObject group = (incentivizedGroup != null) ? incentivizedGroup
													   : gameObject;

		// The group is visible only when incentivizedVersion matches eligibility and the user is
		// not authenticated, so an incentivized and a plain variant never show together. When no
		// group is assigned, the button's own object is hidden, which also stops its Update from
		// running.
		group.SetActive(incentivizedVersion == SocialManager.IsEligibleForFBIncentive() && !SocialManager.IsFacebookAuthenticated);
	}

	protected override void PerformAction()
	{
		base.PerformAction();

		if (!NetStatus.IsOnline())
		{
			ToasterHelper.ShowMDSToaster(5f);
			return;
		}

		// Are we connected to Facebook?
		if (SocialManager.IsFacebookAuthenticated)
		{	
			SocialManager.Logout(ZDKSNID.Facebook);
		}
		else
		{
			// Close our parent
			if (parentDialog != null)
			{
				// if the parentDialog has the FriendsConnectDialog script, set connect flags on this
				FriendsConnectDialog friendsConnectDialog = parentDialog.GetComponent<FriendsConnectDialog>();
				if (friendsConnectDialog != null)
				{
					// These flags are written on the FriendsConnectDialog before that dialog is
					// closed on the next step.
					friendsConnectDialog.connectButtonClicked = true;
					friendsConnectDialog.incentivizedConnect = (SocialManager.IsEligibleForFBIncentive()) ? true : false;
				}

				SVUIManager.Instance.CloseDialog(parentDialog.gameObject);
			}

			if (forceCloseParentDialogs)
			{
				SVUIManager.Instance.CloseAllDialogs();
			}

			// Make sure we created a MonoBehavior for this DLL first
			SocialManager socialManager = SocialManager.Instance;
			if (socialManager != null)
			{
				socialManager.Connect(ZDKSNID.Facebook, callback);

				// The count is recorded with the current number of new chat messages as a string
				// category.
				StatManager.Instance.TrackCount("hud_clicks", "social", "chat", "view",
						AllianceChatManager.GetNewMessageCount(AllianceChatConversationType.Chat).ToString(), 1);
			}
		}
	}

	private void OnDestroy()
	{
		// Drops the callback reference when the component is destroyed.
		callback = null;
	}
}
