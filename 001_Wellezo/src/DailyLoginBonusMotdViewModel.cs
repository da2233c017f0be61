/*
 * Drives a daily login bonus message-of-the-day card: Start records a view stat, closing records a
 * close stat and removes the card, and the okay action closes the card before opening the daily
 * login series dialog unless the FTUE is active.
 */
using UnityEngine;

public class DailyLoginBonusMotdViewModel : ViewModelBase, IMotdData
{
	// Properties
	public ProtoMotd MotdData { get; set; }
	public MotdMainDialog MotdMainDialog { get; set; }

	// Functions

	public override void Initialize (ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
	}
	
	// Use this for initialization
	public void Awake ()
	{
		this.Initialize(null);
	}

	void Start ()
	{
	    StatManager.Instance.TrackCount("hud_clicks", "motd", "motd_daily_login_bonus", "view", 1); 
	}

	public void OnCloseClicked(bool triggerStat = true)
	{
		StatManager.Instance.TrackCount("hud_clicks", "motd", "motd_daily_login_bonus", "close", 1);
		
		SVDialog dialog = this.GetComponent<SVDialog>();
		
		// A card hosted in its own SVDialog closes that dialog; otherwise MotdMainDialog dismisses
		// it, and with neither only a log entry is written.
		if (dialog != null)
		{
			dialog.CloseDialog(false, false);
		}
		else
		{
			if (MotdMainDialog == null)
			{
				SVDebugLog.SplunkLog("DailyLoginBonusMotdViewModel.OnCloseClick dialog=null && MotdMainDialog=null");
			}
			else
			{
				MotdMainDialog.DismissCardNow(this);
			}
		}
	}

	public void OnOkayClick()
	{
		OnCloseClicked(false);
		if (!FTUEManager.IsFTUEActive())
		{
			DailyLoginBonusManager.Instance.openDailyLoginSeriesDialog();
		}
	}
}
