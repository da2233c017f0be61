using System;
using UnityEngine;

/// <summary>
/// Assigning a SVButtonCloseDialog component to a button will allow the button
/// to close a dialog. The dialogToClose field must be set to specify which dialog
/// this button closes.
/// </summary>
public class SVButtonCloseDialog : SVButtonAction
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease
	}
		
	public GameObject		dialogToClose;

    public event Action OnCloseButtonPressed;

    public void RaiseCloseButtonPressed()
    {
        if (OnCloseButtonPressed != null)
            OnCloseButtonPressed();
    }

    /// <summary>
    /// The base call plays the tap sound on click or press, and this method plays it again.
    /// </summary>
    protected override void PerformAction()
    {
        base.PerformAction();

        RaiseCloseButtonPressed();

        SVEngineNotifications.RaiseSound("sndTap", null);

        if (dialogToClose != null)
        {
            // For a toaster every toaster is dismissed, not only dialogToClose.
            if (dialogToClose.GetComponent<SVToaster>() != null)
            {
                SVToaster.DismissAllToasters();
            }
            else
            {
                SVUIManager.Instance.CloseDialog(dialogToClose, false);
            }
        }
    }
}
