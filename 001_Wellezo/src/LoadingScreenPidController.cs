/*
 * Fills the PlayerId label once at Start with a localized prefix, a space and the game manager's
 * player ID, or clears it when that ID is zero.
 */
using UnityEngine;
using Legacy.Wellezo.Dravalin.ZLocalization;

public class LoadingScreenPidController : MonoBehaviour
{
    public UILabel PlayerId;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        if(PlayerId != null)
        {
            // A zero ID leaves the label empty rather than showing the prefix with 0.
            if(SVGameManager.PlayerID != 0)
            {
                PlayerId.text = ZLoc.T("BootstrapIntro", "LoadingScreenIDPreText", null) + " " + SVGameManager.PlayerID.ToString();    
            }
            else
            {
                PlayerId.text = string.Empty;
            }
        }
    }
}
