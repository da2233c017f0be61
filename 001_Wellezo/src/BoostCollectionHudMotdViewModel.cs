/// <summary>
/// Backs the boost message dialog by giving, each second, the seconds left on the manager's boost,
/// or 0 when no manager exists.
/// </summary>
public class BoostCollectionHudMotdViewModel : ViewModelBase 
{	
	public BoostCollectionHudMotdViewModel()
	{
	}

	public void Start()
	{
		Initialize(null, null);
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
}
