/*
 * Shows one leaderboard contributor's friend profile and score in a final-stats cell. Initialize
 * keeps the contributor only when the first model is LeaderboardPlayerData, and only then listens
 * for friend data refreshes. TopContributor starts a refresh when data is missing. The event
 * handler re-raises the friend properties once this contributor's helper reports in.
 */
using KontagentLib;
using Legacy.Wellezo.Dravalin.LeaderboardsV2Model;

public class CruiseShipFinalStatCellViewModel : ViewModelBase
{
	private LeaderboardPlayerData _contributor;

	public CruiseShipFinalStatCellViewModel()
	{
	}

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		if (models != null && models.Length > 0 && models[0] is LeaderboardPlayerData)
		{
			FriendHelper.OnFriendDataRefreshed += FriendHelper_OnFriendDataRefreshed;
			_contributor = models[0] as LeaderboardPlayerData;
		}
		
		base.Initialize(parent, models);
	}

	protected override void OnDestroy()
	{
		FriendHelper.OnFriendDataRefreshed -= FriendHelper_OnFriendDataRefreshed;
	}

	private void FriendHelper_OnFriendDataRefreshed(FriendHelper helper)
	{
		// Ignores refreshes that come from other contributors' helpers.
		if (_contributor != null && helper == _contributor.FriendHelperInstance)
		{
			NotifyPropertyChanged("HasFriendData");
			NotifyPropertyChanged("TopContributor");
		}
	}

	public bool HasFriendData
	{
		get { return (_contributor != null) && (_contributor.FriendData != null); }
	}

	public Friend TopContributor
	{
		get
		{ 
			if (_contributor == null)
			{
				return null;
			}

			// This may return null now and start a refresh that later announces the new data
			// through the event.
			if (_contributor.FriendData == null)
			{
				if (_contributor.FriendHelperInstance != null)
				{
					_contributor.FriendHelperInstance.ForceRefreshFriendData();
				}
				else 
				{
					_contributor.SetFriendHelper();
				}
			}

			return _contributor.FriendData;
		}
	}

	public int TopContributorScore
	{
		get
		{
			if (_contributor == null)
			{
				return 0;
			}
			// Score is cast to int.
			return (int)_contributor.Score;
		}
	}
}
