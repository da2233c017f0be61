/*
 * Exposes club and personal cruise goal data to the UI, using the cruise that the base class is
 * showing and its cpf object. Start hooks the static CruiseShip happiness and top-contributor
 * events. Their handlers only raise property-change notices, so bound views re-read the getters.
 * OnDestroy must unhook both events, because static events would otherwise keep this instance
 * referenced. The shown cruise's score is marked seen both on request and when the object is
 * destroyed.
 */
using Legacy.Wellezo.Dravalin.LeaderboardsV2Model;
using UnityEngine;

public class CruiseShipClubGoalViewModel : CruiseShipViewModelBase
{
	public CruiseShipClubGoalViewModel()
	{
	}

	public void Start()
	{
		CruiseShip.HappinessUpdated += this.CruiseShip_HappinessUpdated;
		CruiseShip.TopContributorsUpdated += this.CruiseShip_TopContributorsUpdated;
	}

	private void CruiseShip_TopContributorsUpdated(string obj)
	{
		// A contributor update only refreshes the guild happiness total here; the player's own
		// values are refreshed by the happiness event.
		NotifyPropertyChanged("GetGuildHappiness");
	}

	private void CruiseShip_HappinessUpdated(string cruiseId)
	{
		NotifyPropertyChanged("IsGuildGoalMet");
		NotifyPropertyChanged("GuildProgress");
		NotifyPropertyChanged("IsPlayerGoalMet");
		NotifyPropertyChanged("GetPlayerHappiness");
	}

	public void MarkTweenScoreSeen()
	{
		if (_cruiseToShow != null)
		{
			_cruiseToShow.MarkScoreSeen();
		}
	}

	protected override void OnDestroy()
	{
		CruiseShip.HappinessUpdated -= this.CruiseShip_HappinessUpdated;
		CruiseShip.TopContributorsUpdated -= this.CruiseShip_TopContributorsUpdated;

		if (_cruiseToShow != null)
		{
			_cruiseToShow.MarkScoreSeen();
		}

		base.OnDestroy();
	}

	public bool InCooldown
	{
		// Compares the current state's name with the cooldown state class name, so this is true
		// only while that exact state is current.
		get { return CruiseShipManager.Instance.GetStateName() == typeof(CruiseShipCooldownState).Name; }
	}

	public int MinOrdersRequired	
	{
		// Falls back to 3 when cpf is null.
		get { return (cpf != null) ? cpf.MinOrdersRequired : 3; }
	}

	public override string GuildHappinessWithLeadingZeroes	
	{
		get
		{
			// D8 pads to eight digits, e.g. 1234 becomes "00001234".
			return GetGuildHappiness.ToString("D8");
		}
	}

	public int GetPreviousSeenScore
	{
		get { return (_cruiseToShow != null) ? (int) _cruiseToShow.PreviousCachedScore : 0; }
	}

	public bool MinOrdersRequirementMet
	{
		get { return (cpf != null) && cpf.MinOrdersRequirementMet; }
	}

	public bool IsGuildGoalMet
	{
		// The comparison is strict, so a guild score equal to the goal does not count as met.
		get { return (_cruiseToShow != null) && (_cruiseToShow.GuildScore > _cruiseToShow.Goal); }
	}
	
	public float PreviousGuildHappinessProgress
	{
		get
		{ 
			if (_cruiseToShow != null && GetGuildHappiness != 0)
			{
				// Ratio of the last cached score to the goal, e.g. 500 of 1000 gives 0.5; it is
				// zero when no cruise is shown or guild happiness is zero.
				return ((float) _cruiseToShow.PreviousCachedScore / (float) GetGuildHappinessGoal);
			}
			else 
			{
				return 0;
			}
		}
	}

	public System.Collections.Generic.List<LeaderboardPlayerData> GetMyContribuion
	{
		get 
		{ 
			if (_cruiseToShow != null)
			{
				// Wraps the single contribution in a new list on every read, so it can be bound
				// like the top-contributor list.
				return new System.Collections.Generic.List<LeaderboardPlayerData> { _cruiseToShow.MyContribution };
			}
			else 
			{
				return null;
			}
		}
	}
		
	public System.Collections.Generic.List<LeaderboardPlayerData> GetTopThreeContributors
	{
		get
		{
			if (_cruiseToShow != null)
			{
				return _cruiseToShow.ShortenedTopContributors;
			}
			
			return null;
		}
	}
	
	public bool PlayAnimation
	{
		get
		{
			if (cpf != null)
			{
				// Plays only once the minimum orders are met, and only until the unlock has been
				// marked viewed through PersonalGoalUnlockAnimationView.
				return MinOrdersRequirementMet && !cpf.PersonalGoalUnlockViewed;
			}
			return false;
		}
	}
	
	public void InviteMoreClicked()
	{
		// Only a CruiseShipMainViewModel parent can switch to the excursion tab; with any other
		// parent the click does nothing.
		if (_parent != null && _parent is CruiseShipMainViewModel)
		{
			CruiseShipMainViewModel view = (_parent as CruiseShipMainViewModel);
			view.OpenExcursionTab();
		}
	}
	
	public void PersonalGoalUnlockAnimationView()
	{
		cpf.SetPersonalGoalUnlockedFlag();
	}
}
