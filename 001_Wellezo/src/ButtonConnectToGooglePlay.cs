/*
 * When online, connects to Google Games through the social manager with the callback; when
 * offline, shows a toaster with 5f.
 */
using System;
using Legacy.Wellezo.Dravalin;
using UnityEngine;

public class ButtonConnectToGooglePlay : SVButtonAction
{
	public SVDialog parentDialog;
	public Action<bool> callback;

	protected override void PerformAction()
	{
		base.PerformAction();

		SocialManager socialManager = SocialManager.Instance;

		if (!NetStatus.IsOnline())
		{
			ToasterHelper.ShowMDSToaster(5f);
		}
		else
		{
			if (socialManager != null)
			{
				socialManager.Connect(ZDKSNID.GoogleGames, callback);
			}
		}
	}
}
