/*
 * A view model for one club cell, built from an AllianceInfo passed as the first model. Initialize
 * records the parent contents, whether that parent is the featured list, the parent's join view
 * state at that moment, and the cruise league proto for the club. Start marks the cell as first
 * when it is the first child of a parent UIGrid, and BadgeActive uses that flag. The bound
 * properties format the club's data with fallbacks for a missing AllianceInfo. A click hands the
 * club back to the parent's ViewClubInfo.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Legacy.Wellezo.Dravalin.GuildsModelV2;

using Legacy.Wellezo.Dravalin.ZLocalization;

public class BeachClubInfoCell : ViewModelBase
{
	const int kMaxWrrAverage = 50000;
	const string kUnknownAllianceInfo = "??";
	const string kAllianceSimilarToLevel = "AllianceManager_AllianceCell_SimilarLevel";
	const string kAllianceLookingForActive = "AllianceManager_AllianceCell_LookingForActive";
	const string kAllianceSuperSocial = "AllianceManager_AllianceCell_SuperSocial";
	const string kAllianceSuperHelpful = "AllianceManager_AllianceCell_SuperHelpful";
	const string kAllianceSuperAccomplished = "AllianceManager_AllianceCell_SuperAccomplished";
	const string kAllianceBeachBuddies = "AllianceManager_AllianceCell_BeachBuddies";
	const string kAllianceNew = "AllianceManager_AllianceCell_New";
	const string kAllianceBestMatch = "AllianceManager_ClubInfo_BestMatch";
	BeachClubBaseContents 			_parentViewModel;
	AllianceInfo					_allianceInfo;
    ProtoRealLeague                 _league;
	bool							_isFeatured;
	BeachClubJoinContents.ViewState	_parentViewState;
	bool 							_isFirst;

	bool							_showSubText = true;

	/// <summary>
	/// _isFirst is only ever set to true here. transform.parent must exist when Start runs.
	/// </summary>
	void Start()
	{
		UIGrid grid = transform.parent.GetComponent<UIGrid>();
		if(grid != null && grid.GetChild(0) == gameObject.transform)
		{
			_isFirst = true;
		}
	}

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize (parent, models);

		_parentViewModel = parent as BeachClubBaseContents;
		_isFeatured = _parentViewModel is BeachClubFeaturedContents;

		// The parent's state is copied once. Later changes to the parent's CurrentState do not
		// reach this cell until Initialize runs again.
		if(_parentViewModel is BeachClubJoinContents)
		{
			_parentViewState = (_parentViewModel as BeachClubJoinContents).CurrentState;
		}

		if (models != null && models.Length > 0 && models[0] is AllianceInfo)
		{
			_allianceInfo = (AllianceInfo)models[0];
		}

		// With no league id, _league is null, so CanShowCruiseLeague is false, CruiseLeagueIcon
		// returns null and CruiseLeagueLevel returns an empty string.
		if (_allianceInfo == null || _allianceInfo.CruiseLeague.IsNullOrEmpty())
		{
			_league = null;
		}
		else
		{
			_league = SVProtoDatabase.GetDataByTypeAndId<ProtoRealLeague>(_allianceInfo.CruiseLeague);
		}

		NotifyAllPropertiesChanged();
	}
	
	public void OnCellClicked()
	{
		if (_parentViewModel != null)
		{
			_parentViewModel.ViewClubInfo(AllianceInfo);
		}
	}
	
	#region cell_properties
	public AllianceInfo AllianceInfo
	{
		get { return _allianceInfo; }

		set
		{
			_allianceInfo = value;
			NotifyAllPropertiesChanged();
		}
	}
	public string ClubName
	{
		get
		{
			if (_allianceInfo == null)
				return kUnknownAllianceInfo;

			return _allianceInfo.Name;
		}
	}

	public string ClubMotto
	{
		get
		{
			string result = string.Empty;

			if (_allianceInfo != null && !string.IsNullOrEmpty(_allianceInfo.Description))
			{
				result = _allianceInfo.Description.Trim();
			}

			return result;
		}
	}

	public string ClubSubTextLocKey
	{
		get
		{
			// Non-featured cells always get the similar-level key. A featured cell gets beach
			// buddies when more than one member is a buddy; otherwise it gets a random pick among
			// the thresholds it passes, or looking-for-active if it passes none. For example, 250
			// achievements and 150 knights donated give two candidates. The shuffle runs on every
			// read, so the key can change between reads.
			string result = kAllianceSimilarToLevel;

			// only featured clubs have the different subtext
			if (_isFeatured)
			{
				// Any criteria that should be prioritize random over should go here (i.e. any unique string that should be more important than locality, etc.)
				List<string> prioritizedClubSubText = new List<string>();

				result = kAllianceLookingForActive;

				if (_allianceInfo.Achievements > 200)
				{
					prioritizedClubSubText.Add(kAllianceSuperAccomplished);
				}
				
				if (_allianceInfo.GiftsSent > 300)
				{
					prioritizedClubSubText.Add(kAllianceSuperSocial);
				}
				
				if (_allianceInfo.KnightsDonated > 100)
				{
					prioritizedClubSubText.Add(kAllianceSuperHelpful);
				}

				// Need more than one buddy to do anything, if none then it's just default 'looking for active folks'
				if (_allianceInfo.MembersThatAreBeachBuddies.Count > 1)
				{
					result = kAllianceBeachBuddies;
				}
				else if (prioritizedClubSubText.Count > 0)
				{
					prioritizedClubSubText.InPlaceShuffle<string>();
					result = prioritizedClubSubText[0];
				}
			}

			return result;
		}
	}

	public bool ShowSubTextLabel
	{ get { return _showSubText; }
		set 
		{  
			if(value != _showSubText)
			{
				_showSubText = value;
				NotifyPropertyChanged("ShowSubTextLabel");
			}
		}
	}

	public string WeeklyWRRPoints
	{
		get
		{
			int wrr = 0;
			if(_allianceInfo != null && _allianceInfo.MemberCount > 0)
			{
				// This is the points per member, capped at 50000, and "+" is appended at the cap.
				// For example, 1,200,000 points over 20 members is 60000, which shows as 50000+.
				// With zero members there is no division and the result is 0.
				wrr = (int) Math.Min(kMaxWrrAverage, (_allianceInfo.WcpPrevPts/_allianceInfo.MemberCount));
			}
			return LocaleFormatter.formatNumber(wrr, "number", false) + ((wrr == kMaxWrrAverage && wrr != 0)? "+" :string.Empty);
		}
	}

	public bool IsPrivate
	{
		get 
		{ 
			if (_allianceInfo == null)
				return true;
			
			 // A missing AllianceInfo counts as private. Otherwise only a CLOSED invite status is
			 // private.
			 return _allianceInfo.InviteStatus == GuildInviteStatus.CLOSED; 
		}
	}
	public string ClubIcon
	{
		get
		{
			// This default flag sprite is used when the club has no banner icon.
			string result = "alliancesFlag_01_maxi";
			
			if (_allianceInfo != null && !string.IsNullOrEmpty(_allianceInfo.BannerIcon))
			{
				result = _allianceInfo.BannerIcon;
			}
			
			return result;
		}
	}
	public string NumMembers
	{
		get 
		{ 
			if (_allianceInfo == null)
				return kUnknownAllianceInfo;
			
			return WellezoConvert.ToStringInvariant(_allianceInfo.MemberCount); 
		}
	}
	public string MaxMembers
	{
		get
		{
			return WellezoConvert.ToStringInvariant(AllianceManager.MaximumMembersPerAlliance);
			
		}
	}
	public string Language
	{
		get
		{
			string result = string.Empty;
			ZLocManager zMan = ZLocManager.Instance;
			
			// The lookup uses the static translation table, but it also needs a ZLocManager
			// instance. An unknown language gives an empty string, and a known one gives the name
			// in parentheses.
			if (zMan != null && _allianceInfo != null && ZLocManager._languageLocaleTranslation.ContainsKey(_allianceInfo.Language))
			{
				result = "(" + ZLocManager._languageLocaleTranslation[_allianceInfo.Language] + ")";
			}
			
			return result;
		}
	}

	public string BadgeTextLocKey
	{
		get
		{
			// The badge reads "new" only for a new club in the featured list. Everywhere else it
			// reads best match.
			string result = kAllianceBestMatch;

			// only featured clubs have the badge directing players new clubs
			if (_isFeatured && _allianceInfo.isNew)
			{
				result = kAllianceNew;
			}

			return result;
		}
	}

	public bool BadgeActive
	{
		get
		{
			// In the featured list the badge follows isNew. Elsewhere it shows only on the first
			// grid cell, and only while the parent was in its Default state when this cell was
			// initialized.
			bool active = false;
			
			if(_isFeatured)
			{
				active = _allianceInfo.isNew;
			}
			else
			{
				active = _isFirst && _parentViewState == BeachClubJoinContents.ViewState.Default; // if it's the first in the list show the default tag.

			}
			return active;
		}
	}
	#endregion

    #region cruise_league

    public bool CanShowCruiseLeague
    {
        get
        {
            // need at least a league and be in a new cruise (V2)
            // we don't want to show old leages!!!
            return _league != null && CruiseShipManager.Instance.HasStartedCruiseV2;
        }
    }

    public string CruiseLeagueIcon
    {
        get
        {
            if (_league != null)
            {
                return _league.leagueIcon;
            }
            return null;
        }
    }

	public string CruiseLeagueLevel
    {
        get
        {
            if (_league != null)
            {
                return _league.GetLeagueNumber("Cruiship_League");
            }
            return string.Empty;
        }
    }

    public bool IsCruiseDiamondLeague
    {
        get
        {
			if(_league != null)
			{
				return _league.leagueCategory == LeagueCategory.Diamond;
			}

			return false;
        }
    }


    #endregion
}
