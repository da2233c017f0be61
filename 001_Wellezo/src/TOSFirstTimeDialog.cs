/*
 * ShowToSDialog adds one count under the gdpr package's tos_view key, subscribes
 * TOSDialog.OnDialogClose to every dialog closing, and then opens this dialog.
 */
using UnityEngine;

using FeatureTOS;

[RequireComponent(typeof(SVDialog))]
public class TOSFirstTimeDialog : TOSDialog
{
	private const string DIALOG_TOS_KEY = "tos_view";
	private const string DIALOG_TOS_PACKAGE = "gdpr";

    public static TOSFirstTimeDialog ShowToSDialog()
    {
        StatManager.Instance.TrackCount(DIALOG_TOS_PACKAGE, DIALOG_TOS_KEY, 1);
		SVDialog.DialogClosing += TOSDialog.OnDialogClose;
        return SVUIManager.Instance.OpenCustomDialog<TOSFirstTimeDialog>();
    }
}
