using System.Collections.Generic;

/// <summary>
/// The daily visit calendar: the visits of the series the player runs, as its day cells, and its
/// final reward, whose confirmation opens in the calendar's place once it can be collected.
/// </summary>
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

	public void OnFinalRewardClick()
	{
		if (DailyLoginBonusManager.Instance.GetActiveSeries().CanGetFinalReward)
		{
			SVUIManager.Instance.CloseDialog(gameObject);
			SVUIManager.Instance.OpenDialogByName(DailyLoginBonusManager.ConfirmationDialog);
		}
	}
}
