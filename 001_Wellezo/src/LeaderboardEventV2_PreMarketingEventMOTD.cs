/*
 * View model for the pre-marketing message-of-the-day card of a V2 event. It logs a view stat on
 * Start, shows a per-second countdown to the event start taken from the card's proto data, and
 * closes either its own dialog or its card in the MOTD main dialog.
 */
using UnityEngine;
using Wellezo.WSA.UI;

/// <summary>
/// Pre marketing event MOTD v2 view model.
/// </summary>
public class LeaderboardEventV2_PreMarketingEventMOTD : ViewModelBase, IMotdData
{
    public ProtoMotd MotdData { get; set; }
    public MotdMainDialog MotdMainDialog { get; set; }
    public override void Initialize(ViewModelBase parent, params object[] models)
    {
        base.Initialize(parent, models);
    }

    public void Awake()
    {
        Initialize(null);
    }

    void Start()
    {
        StatManager.Instance.TrackCount("hud_clicks", "motd", "motd_pre_marketing", "view", 1);
    }

    // Close the dialog when close button is clicked.
    public void OnCloseClicked()
    {
        // Prefers an SVDialog on the same object. Otherwise the card is dismissed from the hosting
        // MOTD dialog, and with neither present the close is only logged.
        SVDialog dialog = GetComponent<SVDialog>();
        if (dialog == null) 
        {
            if (MotdMainDialog == null)
            {
                SVDebugLog.SplunkLog("LeaderboardEventV2_PreMarketingEventMOTD.OnCloseClick dialog=null && MotdMainDialog=null");
            }
            else
            {
                MotdMainDialog.DismissCardNow(this);
            }
        } 
        else
        {
            dialog.CloseDialog(false, false);
        }
    }

    public void OnOkayClick()
    {
        OnCloseClicked();
    }
    [Observe(ObserveFrequency.Second)]
	public long getSecondsLeftInCooldown
	{
		// MotdData must be set before this is read. The seconds are narrowed to int and then
		// widened back to long.
		get { return  (int) SVTime.SecondsUntil(EventV2Manager.getEventV2StartTime(MotdData.cardDataProtoId)); }
	}
}
