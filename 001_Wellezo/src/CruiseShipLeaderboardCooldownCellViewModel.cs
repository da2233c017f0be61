/*
 * Backs one cell of the cruise cooldown leaderboard, where each entry is a club. Initialize keeps
 * the LeaderboardPlayerData model and requests the club's AllianceInfo through the cached server
 * call. The callback stores the result and raises the icon and name properties, replacing their
 * empty placeholders. The entry's PlayerId is used as the club id throughout.
 */
using System;
using Legacy.Wellezo.Dravalin.LeaderboardsV2Model;
using UnityEngine;

public class CruiseShipLeaderboardCooldownCellViewModel : ViewModelBase
{
	private LeaderboardPlayerData _leaderboardData;
	private AllianceInfo _allianceInfo;

	public CruiseShipLeaderboardCooldownCellViewModel()
	{
	}

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		if(models.Length < 1 || !(models[0] is LeaderboardPlayerData) || models[0] == null)
		{
			// Invalid models return before base.Initialize, which leaves every getter on its
			// fallback.
			return;
		}

		_leaderboardData = models[0] as LeaderboardPlayerData;

		if (_leaderboardData != null && SVExtensions.IsNotNullOrEmpty(_leaderboardData.PlayerId))
		{
			AllianceInfo.GetInfoFromServerCached(_leaderboardData.PlayerId, AssignAllianceInfo);
		}

		base.Initialize(parent, models);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	private void RefreshGuildProperties()
	{
		NotifyPropertyChanged("GuildIcon");
		NotifyPropertyChanged("GuildName");
	}

	private void AssignAllianceInfo(AllianceInfo allianceInfo)
	{
		_allianceInfo = allianceInfo;
		// A null result is stored but does not re-raise the properties.
		if (_allianceInfo != null)
		{
			RefreshGuildProperties();
		}
	}

	public string GuildIcon
	{
		get
		{
			if (_allianceInfo == null)
			{
				return String.Empty;
			}
			return _allianceInfo.BannerIcon;
		}
	}

	public string GuildName
	{
		get
		{
			if (_allianceInfo == null)
			{
				return String.Empty;
			}
			return _allianceInfo.Name;
		}
	}

	public long Score
	{
		get
		{
			if (_leaderboardData == null)
			{
				return 0;
			}
			return _leaderboardData.Score;
		}
	}

	public long Rank
	{
		get
		{
			if (_leaderboardData == null)
			{
				return 15;
			}
			// Rank is zero-based, so 0 shows as 1; with no data the getter returns 15.
			return _leaderboardData.Rank + 1;
		}
	}

	public string GuildId
	{
		get
		{
			if (_leaderboardData == null)
			{
				return string.Empty;
			}
			return _leaderboardData.PlayerId;
		}
	}

	public bool OwnGuild
	{
		get 
		{
			if (_leaderboardData == null || AllianceManager.CurrentAlliance == null)
			{
				return false;
			}
			
			// True when the entry's id equals the local player's club id.
			return _leaderboardData.PlayerId == AllianceManager.CurrentAlliance.Id;
		}
	}

	public bool ShowGuildInfo
	{
		get
		{
			if(_leaderboardData != null && SVExtensions.IsNotNullOrEmpty(_leaderboardData.PlayerId))
			{
				return true;
			}
			return false;
		}
	}

	public void VisitBeachClub()
	{
		AllianceManager.OpenManagerOrLockedDialog(false, GuildId, BeachClubDialog.ViewState.Join);
	}
}
