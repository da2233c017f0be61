/*
 * Coroutine that opens the speed seed flow. When offline it shows a toaster and stops. Eligible
 * players get the intro dialog, and all others get the social center dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButtonOpenSpeedSeed : SVButtonOpenDialog
{
    protected override IEnumerator OpenDialog()
    {
        if(!NetStatus.IsOnline())
        {
            ToasterHelper.ShowMDSToaster(5.0f);
            yield break;
        }
        else
        {
            if(SpeedSeedIntroDialog.IsEligible())
            {
                SVDialog intro = SVUIManager.Instance.GetCustomDialogPrefab<SpeedSeedIntroDialog>();
                SVUIManager.Instance.QueueOrOpenDialog(intro, isQueued);
            }
            else
            {
                // The callback initializes the queued social center with a sunshine argument,
                // guarding against a null dialog or a missing component.
                SVUIManager.Instance.QueueCustomDialog<SocialCenterDialog>((dialog, data) => {
                    if (dialog != null) 
                    {
                        var social = dialog.GetComponent<SocialCenterDialog>();
                        if (social != null) 
                        {
                            social.Initialize(null, "sunshine");
                        }
                    }
                });
            }
        }

        yield return null;
    }
}
