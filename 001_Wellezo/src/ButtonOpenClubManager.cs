/*
 * Button action that closes the community dialog if it is open and pans the camera to the beach
 * club object. It passes a callback that opens the club manager or locked dialog in Join view. A
 * missing club object is only logged.
 */
using UnityEngine;

public class ButtonOpenClubManager : SVButtonAction
{
    protected override void PerformAction()
    {
        base.PerformAction();

        if(CommunityDialog.Instance != null)
        {
            CommunityDialog.Instance.Close();
        }

        GameObject beachClubGO = AllianceManager.GetBeachClubGO();

        if(beachClubGO != null)
        {
            GameActionUtils.PanCameraUninterrupted(beachClubGO.transform.position, 50f, delegate() 
            {
                AllianceManager.OpenManagerOrLockedDialog(false, null, BeachClubDialog.ViewState.Join);
            },
            handleFailure: false, ignoreAllowControlCheck: false);
        }
        else
        {
            SVDebugLog.SplunkLogError("ButtonOpenClubManager.PerformAction beach club game object is null?!");
        }
    }
}
