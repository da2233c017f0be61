/*
 * Changes a localized label's key to match the current value of a bound view-model property, using
 * a table of state-to-key pairs.
 */
using UnityEngine;
using System;

[Serializable]
public class LocKeyObjectPair
{
    public string state;
    public string locKeyString;
}

public class UILocKeySwitchBinder : UIBinderBase
{
    [BindableProperty(BindableProperty.PropertyType.Property)]
    public string stateProperty;
    public SVLocLabel locKeyObj;
    public LocKeyObjectPair[] locKeys;

    protected override void HandlePropertyChanged(System.Object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Other property changes and a null event are ignored.
        if (e != null && e.PropertyName == stateProperty)
        {
            CheckAndBind();
        }
    }


    protected override void OnBind()
    {
        var result = Invoke(hostViewModel, stateProperty);
        if (result == null)
        {
            // A null property value leaves the label as it is.
            return;
        }

        string state = result.ToString();
        foreach (var kItem in locKeys)
        {
            // This is a substring match, and every match overwrites the key, so the last matching
            // pair wins; for example, state "1" matches both "1" and "10".
            if (locKeyObj != null && kItem.locKeyString != null && kItem.state.Contains(state))
            {
                locKeyObj.LocKey = kItem.locKeyString;
                locKeyObj.Localize(null);
            }
        }
    }
}
