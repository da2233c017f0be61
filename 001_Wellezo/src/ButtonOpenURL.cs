/*
 * Button that opens a configured web address after the user confirms leaving the app, and can also
 * close its parent dialog. The address is looked up by key at runtime, with the setting's string
 * value as the fallback. A parent MotdMainDialog is closed in preference to any SVDialog.
 */
using UnityEngine;

public class ButtonOpenURL : SVButtonAction
{
	public string key;
	public bool closesDialog = false;

	protected override void PerformAction()
	{
		base.PerformAction();

		// An empty key does nothing beyond the base action.
		if (string.IsNullOrEmpty(key)) {
			return;
		}

		string fallback = SVProtoDatabase.GetSetting(key).stringValue;
		VisitWebUrl(SVZRuntime.GetOrDefault(key, fallback));

		if(closesDialog)
		{
			var motd = GetComponentInParent<MotdMainDialog>();
			if (motd != null)
			{
				SVUIManager.Instance.CloseDialog(motd.gameObject);
			}
			else
			{
				var dialog = GetComponentInParent<SVDialog>();
				if (dialog != null)
				{
					SVUIManager.Instance.CloseDialog(dialog.gameObject);
				}
				else
				{
					SVDebugLog.SplunkLogError ("ButtonOpenURL.PerformAction closesDialog but no MotdMainDialog or SVDialog found");
				}
			}
		}
	}

    private void VisitWebUrl(string url)
    {
        var exitingAppConfirmDialog = SVGenericMultifunctionDialog.OpenLocalized(
            "GameSettings_ExitingAppConfirmTitle", 
            "GameSettings_ExitingAppConfirmBody", 
            new []{
                "GameSettings_ExitingAppConfirmButton", 
                "GameSettings_ExitingAppCancelButton"
            });
        // Only the top button has an action: it opens the web view, then closes the confirmation.
        // The bottom button gets no callback.
        exitingAppConfirmDialog.SetButtonCallbacks(
            () =>
            {
                SVPlugin.OpenWebView(url);
                exitingAppConfirmDialog.Close();
            }, // top button
            null // bottom button
        );
        // set the same return value for back button and tapping outside the dialog
        exitingAppConfirmDialog.HardwareBackButtonIndex = 1;
        exitingAppConfirmDialog.DismissOnFocusOutside = true;
    }
}
