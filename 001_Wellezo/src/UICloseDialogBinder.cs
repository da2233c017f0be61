/*
 * Closes dialogs tied to the current value of a view-model state property, and rebinds whenever
 * that property changes. Each configured pair whose state list contains the value's string form
 * has its dialog closed. That goes through the pair's own SVDialog when it has one, or otherwise
 * through an enclosing MotdMainDialog via the UI manager.
 */
using System;
using UnityEngine;
using System.Linq;
using System.ComponentModel;

public class UICloseDialogBinder : UIBinderBase
{
    [BindableProperty(BindableProperty.PropertyType.Property)]
    public string stateProperty;

    public StateObjectPair[] dialogs;

    /// <summary>
    /// Rebinds when the state property changes.
    /// </summary>
    protected override void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // A null event argument or a change to any other property skips the rebind.
        if (e != null && e.PropertyName == stateProperty)
        {
            CheckAndBind();
        }
    }

    /// <summary>
    /// Abstract bind method implementation.
    /// </summary>
    protected override void OnBind()
    {
        var state = Invoke(hostViewModel, stateProperty);
        if (state == null)
        {
            return;
        }

        var stateToString = state.ToString();

        // Close the dialog belonging to each matching state.
        foreach (var stateObjectPair in dialogs)
        {
            // Pairs that don't list this state, or that have no object, are skipped.
            if (!stateObjectPair.state.Contains(stateToString) ||
                stateObjectPair.gameObject == null)
            {
                continue;
            }

            var svdialog = stateObjectPair.gameObject.GetComponent<SVDialog>();
            if (svdialog != null)
            {
                svdialog.CloseDialog(false, false);
            }
            else
            {
                // This fallback searches upward from the binder's own object, not from the pair's
                // object.
                var dialog = GetComponentInParent<MotdMainDialog>();
                if (dialog != null)
                {
                    SVUIManager.Instance.CloseDialog(dialog.gameObject, false);
                }
                else
                {
                    SVDebugLog.SplunkLogError("UICloseDialogBinder.OnBind no SVDialog or MotdMainDialog found " + stateObjectPair.gameObject.name,
                        string.Empty, string.Empty, SVDebugLog.SplunkSampleId.Default);
                }
            }
        }
    }
}
