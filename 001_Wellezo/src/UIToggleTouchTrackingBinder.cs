/*
 * Counts a stat for a toggle only while it is switched on. The increment comes from the bound
 * value and defaults to 1 when that is not an integer. The on state is read from the host view
 * model's ToggleToken property.
 */
using System;
using Wellezo.Core.Util;
using UnityEngine;

public class UIToggleTouchTrackingBinder : UITouchTrackingBinder {
    
	public StatTokenProperty ToggleToken;

    protected override void OnBind()
    {
		// Inactive objects record nothing.
		if(!gameObject.activeSelf) {
			return;
		}
		int inc;
		bool isIntSuccess = Int32.TryParse(Invoke(value), out inc);
		if (!isIntSuccess) {
			inc = 1;
		}

        object option = Invoke(hostViewModel, ToggleToken.propertyValue);
        if (option != null && option is bool)
        {
            bool _isOn = (bool)option;
            if (_isOn)
            {
                 StatManager.Instance.TrackCount(Invoke(counterToken), Invoke(kingdomToken), Invoke(phylumToken), Invoke(classToken), Invoke(familyToken), Invoke(genusToken), inc);
            }
        }

    }

}
