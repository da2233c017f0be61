using System;
using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.ZLocalization;

/// <summary>
/// The plain one-button dialog: pressing the button runs onButton and closes it; closing it any
/// way runs onClose.
/// </summary>
public static class SVGenericDialog
{
	public static SVGenericMultifunctionDialog Open(string title, string body, string button, Action onButton = null, Action onClose = null)
	{
		SVGenericMultifunctionDialog dialog = SVGenericMultifunctionDialog.Open(title, body, button);
		dialog.DismissOnAnyButton = true;
		dialog.SetButtonCallbacks(onButton);
		if (onClose != null)
		{
			dialog.GetComponent<SVDialog>().CloseDelegate += onClose;
		}
		return dialog;
	}

	/// <summary>As Open, with the texts looked up by key in the "Dialogs" package (a null title shows none).</summary>
	public static SVGenericMultifunctionDialog OpenLocalized(string titleKey, string bodyKey, string buttonKey, Action onButton = null, Action onClose = null)
	{
		return OpenLocalizedWithReplacements(titleKey, bodyKey, buttonKey, null, onButton, onClose);
	}

	public static SVGenericMultifunctionDialog OpenLocalizedWithReplacements(string titleKey, string bodyKey, string buttonKey, Dictionary<string, object> replacements, Action onButton = null, Action onClose = null)
	{
		return Open(Text(titleKey, replacements), Text(bodyKey, replacements), Text(buttonKey, replacements), onButton, onClose);
	}

	private static string Text(string key, Dictionary<string, object> replacements)
	{
		return string.IsNullOrEmpty(key) ? string.Empty : ZLoc.T("Dialogs", key, replacements);
	}
}
