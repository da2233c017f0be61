/// <summary>
/// Shows or hides the message-of-the-day button icon from the daily drip state, read once per
/// second. It subscribes to RUX initialization in Awake and unsubscribes in OnDestroy, so that icon
/// visibility is re-notified. Each click is counted as a stat before the base click runs.
/// </summary>
public class RUXMOTDRepopButton : MotdRepopButton
{
	void Awake()
	{
		RUXManager.RUXInitialized += RUXManager_RUXInitialized;
	}

	protected override void OnDestroy()
	{
		RUXManager.RUXInitialized -= RUXManager_RUXInitialized;
		base.OnDestroy();
	}

	[Observe(ObserveFrequency.Second)]
	public int timeUntilDailyDripEnds
	{
		get
		{
			int time = 0;
			if (RUXManager.Instance != null)
			{
				time = RUXManager.Instance.TimeUntilDailyDripEnds;
			}
			return time;
		}
	}

	[Observe(ObserveFrequency.Second)]
	public bool shouldShowIcon
	{
		get
		{
			bool showIcon = false;
			if (RUXManager.Instance != null)
			{
				// Shows only while the drip is active and time remains: at 0 seconds left, the
				// icon hides.
				showIcon = RUXManager.Instance.ShouldShowDailyDrip() && timeUntilDailyDripEnds > 0f;
			}
			return showIcon;
		}
	}
	
	private void RUXManager_RUXInitialized()
	{
		// Prompts a re-read once initialization finishes.
		NotifyPropertyChanged("shouldShowIcon");
	}

	public override void OnClick()
	{
		StatManager.Instance.TrackCount(
			"motd",
			RUXManager.Instance.RUXStatKingdom,
			RUXManager.Instance.RUXStatVariant,
			"click",
			RUXManager.Instance.RUXStatDay,
			1);

		base.OnClick();
	}
}
