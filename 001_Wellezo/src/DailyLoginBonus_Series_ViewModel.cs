using System.Collections.Generic;

/// <summary>The daily visit calendar: the visits of the series the player runs, as its day cells.</summary>
public class DailyLoginBonus_Series_ViewModel : ViewModelBase
{
	private void Awake()
	{
		Initialize(null);
	}

	public List<ProtoDailyLoginSeriesReward_Date> Dates
	{
		get
		{
			DailyLoginBonus_Series series = DailyLoginBonusManager.Instance.GetActiveSeries();
			return series == null ? new List<ProtoDailyLoginSeriesReward_Date>() : series.proto.Dates;
		}
	}
}
