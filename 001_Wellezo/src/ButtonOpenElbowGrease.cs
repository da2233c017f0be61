/*
 * Opens the ElbowGrease custom message-of-the-day card, falling back to the assigned dialog prefab
 * when OpenCustomMotd returns null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButtonOpenElbowGrease : SVButtonOpenDialog
{
    protected override IEnumerator OpenDialog()
    {
        if(MotdMainDialog.OpenCustomMotd(MotdCardType.ElbowGrease) == null && dialogPrefab != null)
        {
            SVUIManager.Instance.QueueOrOpenDialog(dialogPrefab, isQueued);
        }
        yield return null;
    }
}
