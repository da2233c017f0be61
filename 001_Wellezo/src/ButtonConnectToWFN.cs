using Legacy.Wellezo.Dravalin;
using UnityEngine;

public class ButtonConnectToWFN : SVButtonAction
{
	public SVDialog parentDialog;

	/// <summary>
	/// There is no online check or logout here; every tap closes the parent and starts a connect.
	/// </summary>
	protected override void PerformAction()
	{
		base.PerformAction();

		// Close our parent
		if (parentDialog != null)
		{
			SVUIManager.Instance.CloseDialog(parentDialog.gameObject);
		}

		// Make sure we created a MonoBehavior for this DLL first
		SocialManager socialManager = SocialManager.Instance;
		if (socialManager != null)
		{
			socialManager.Connect(ZDKSNID.WellezoWithFriends);
		}
	}
}
