using System.Linq;
using UnityEngine;

/// <summary>
/// The login series: the regular series that runs (the first whose requirements hold, with its
/// visits), and whether it is a quest frenzy (a series that rewards quests).
/// </summary>
public class LoginSeriesRewardManager : MonoBehaviour
{
	public static LoginSeriesRewardManager Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public ProtoLoginSeriesReward_Series GetActiveRegularSeries()
	{
		ProtoLoginSeriesReward_Series series = SVProtoDatabase.GetDataByType<ProtoLoginSeriesReward_Series>(false).Values.FirstOrDefault(s => s.requirementsExpression.EvaluateOrDefault(true));
		if (series != null && series.Dates == null)
		{
			series.Dates = SVProtoDatabase.GetDataByType<ProtoLoginSeriesReward_Date>(false).Values.Where(d => d.seriesId == series.id).OrderBy(d => d.day).ToList();
		}
		return series;
	}

	public bool IsLoginSeriesFrenzyEnabled()
	{
		ProtoLoginSeriesReward_Series series = GetActiveRegularSeries();
		return series != null && !string.IsNullOrEmpty(series.questRewardItem);
	}
}
