/*
 * Registers OnClose as the close delegate of a sibling SVDialog, so closing the dialog sprays
 * silver and gold habitat feed doobers from two assigned transforms.
 */
using System;
using UnityEngine;

public class CritterEURewardDialog : MonoBehaviour
{
    public Transform silverFeedSource;
    public Transform goldFeedSource;

    private void Start()
    {
        SVDialog dialog = this.GetComponent<SVDialog>();

        // Without an SVDialog on the same object, OnClose is never hooked up here.
        if (dialog != null)
            dialog.CloseDelegate = new Action(this.OnClose);
    }

    public void OnClose()
    {
        // Both source transforms must be assigned, since their positions are read on close.
        SVUIManager.Instance.SprayUIDoobersForResource("Critter_Habitat_Feed_Silver", 2, 1, silverFeedSource.position, 0.0f, false, 0, new Color(), true, true, 0.0f, 0.0f);
        SVUIManager.Instance.SprayUIDoobersForResource("Critter_Habitat_Feed_Gold", 1, 1, goldFeedSource.position, 0.0f, false, 0, new Color(), true, true, 0.0f, 0.0f);
    }
}
