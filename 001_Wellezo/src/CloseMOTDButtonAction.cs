/*
 * Closes the MotdMainDialog when this button performs its action, after raising the close event
 * and a tap sound. It finds the dialog first through an IMotdData component on dialogToClose,
 * otherwise through the nearest MotdMainDialog parent, and logs an error when neither exists.
 */
using System;
using UnityEngine;

public class CloseMOTDButtonAction : SVButtonAction
{
    public GameObject dialogToClose;

    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease
    }

    /// <summary>
    /// Subscribers run before the tap sound plays and the dialog closes.
    /// </summary>
    public event Action OnCloseButtonPressed;
    
    public void RaiseCloseButtonPressed()
    {
        if (OnCloseButtonPressed != null)
        {
            OnCloseButtonPressed();
        }
    }

    protected override void PerformAction()
    {
        base.PerformAction();
        RaiseCloseButtonPressed();
        SVEngineNotifications.RaiseSound("sndTap", null);
        bool didFindInterface = false;
        MonoBehaviour[] Components = dialogToClose.GetComponents<MonoBehaviour>();
        // Only the first component implementing IMotdData is used; the loop stops after closing
        // its dialog.
        foreach (MonoBehaviour Component in Components)
        {
            if (Component is IMotdData)
            {
                MotdMainDialog dialog = (Component as IMotdData).MotdMainDialog;
                SVUIManager.Instance.CloseDialog(dialog.gameObject);
                didFindInterface = true;
                break;
            }
        }
        
        if (!didFindInterface)
        {
            // Try to close this dialog based on being a child of the MOTD dialogue.
            MotdMainDialog dialog = GetComponentInParent<MotdMainDialog>();
            if (dialog != null)
            {
                SVUIManager.Instance.CloseDialog(dialog.gameObject);
            }
            else
            {
                SVDebugLog.SplunkLogError("CloseMOTDButonAction.PerformAction no MotdMainDialog found on dialogToClose or any parent");
            }
        }
    }
}
