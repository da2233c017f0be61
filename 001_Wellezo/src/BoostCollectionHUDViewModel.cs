/// <summary>
/// Drives the boost collection HUD icon. Once Start calls Initialize, the observed properties are
/// re-read each second: the icon shows while the manager's boost timestamp is still ahead, with a
/// countdown to it. A click records a stat, closes dialogs and opens and initialises the boost
/// message dialog.
/// </summary>
public class BoostCollectionHUDViewModel : ViewModelBase 
{	
	public BoostCollectionHUDViewModel()
	{
	}

	public void Start()
	{
		Initialize(null, null);
	}
	
	[Observe(ObserveFrequency.Second)]
	public virtual bool ShouldShowIcon
	{
		get
		{
			return BoostCollectionManager.Instance != null && BoostCollectionManager.Instance.isPlayerCurrentlyUsingReward;
		}
	}

	[Observe(ObserveFrequency.Second)]
	public float TimeUntilExpiration
	{
		get
		{
			float seconds = 0.0f;
			if (BoostCollectionManager.Instance != null)
			{
				seconds = SVTime.SecondsUntil(BoostCollectionManager.Instance.timestampBoostedTill);
			}
			return seconds;
		}
	}

	public virtual void OnClickForBinding()
	{
		StatManager.Instance.TrackCount("hud_clicks", "hud", "boost_collection", "view", 1);
		SVUIManager.Instance.CloseAllDialogs();
		BoostCollectionHudMotdViewModel motd = SVUIManager.Instance.OpenCustomDialog<BoostCollectionHudMotdViewModel>();
		if(motd != null)
		{
			motd.Initialize(null, null);
		}
	}
}
