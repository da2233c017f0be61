/*
 * Records counts for an intro dialog: Start logs view, OnDestroy logs close, and OnDialogClosing
 * opens the manager's dialog, then logs okay.
 */
using UnityEngine;

public class BackFortyIntroDialog : MonoBehaviour
{
    void Start()
    {
        StatManager.Instance.TrackCount("game_actions", "connected_feature", "ftue_dialog", "view");
    }
    
    void OnDestroy()
    {
        StatManager.Instance.TrackCount("game_actions", "connected_feature", "ftue_dialog", "close");
    }
    
    void OnDialogClosing()
    {
        BackFortyManager.Instance.ShowDialog();
        StatManager.Instance.TrackCount("game_actions", "connected_feature", "ftue_dialog", "okay");
    }
}
