/*
 * A Twitter connect or logout button that hides itself in Awake when Twitter is not unlocked, and
 * starts out connected if an access token is cached. When connected, an action deletes the token
 * and resets the label. Otherwise, if online, it disables the button while connecting, re-enables
 * it in the callback, and marks itself connected only on success.
 */
using Legacy.Wellezo.Dravalin.ZLocalization;
using UnityEngine;

public class ButtonConnectToTwitter : SVButtonAction
{
	public SVDialog parentDialog;
	public UILabel buttonLabel;
	public UIButton button;

	private bool _isConnected;

	void Awake()
	{
		if (!TwitterManager.Instance.IsTwitterUnlocked())
		{
			gameObject.SetActive(false);
		}
	}

	private void Start()
	{
		SetButtonState(TwitterManager.Instance.HasCachedAccessToken());
	}

	private void SetButtonState(bool isConnected)
	{
		_isConnected = isConnected;

		// The flag is stored before these checks, so it stays current even when the label is
		// missing or the component has been destroyed, for example when the connect callback
		// arrives late.
		if (this == null || buttonLabel == null || buttonLabel == null)
		{
			return;
		}

		if (_isConnected)
		{
			buttonLabel.text = ZLoc.T2("Dialogs", "TwitterConnect_Logout_Button", new object[0]);
		}
		else
		{
			buttonLabel.text = ZLoc.T2("Dialogs", "TwitterConnect_Button", new object[0]);
		}
	}

	protected override void PerformAction()
	{
		base.PerformAction();

		TwitterManager twitterManager = TwitterManager.Instance;

		if (_isConnected)
		{
			twitterManager.DeleteCachedAccessToken();
			SetButtonState(false);
		}
		else
		{
			if (!NetStatus.IsOnline())
			{
				ToasterHelper.ShowMDSToaster(5f);
				return;
			}

			if (button != null)
			{
				// Disabling the button keeps it from being pressed again until the connect
				// callback re-enables it, whether or not the connection succeeded.
				button.isEnabled = false;
			}

			twitterManager.ConnectToTwitter( success =>
			{
				if(success)
				{
					SetButtonState(true);
				}

				if (button != null)
				{
					button.isEnabled = true;
				}
			}, "settings_dialog");
		}
	}
}
