/*
 * Drives the cruise excursion tab: visitor slots, active club members, timers and the loading
 * state of orders. Initialize reads the manager's context and starts the shared order-fetch timer
 * the first time any instance runs. It also checks whether the cruise theme bundle is loaded when
 * the ForceCruiseDLC setting is 1. Static context and active-state events only raise
 * property-change notices, and OnDestroy must unhook them. Most getters rebuild their values from
 * CruiseShipManager and the context on every read, returning -1, 0 or empty values when the
 * context or cruise is missing.
 */
using System;
using System.Collections.Generic;

public class CruiseShipExcursionViewModel : ViewModelBase
{
	private CruiseShipContext _context;
	/// <summary>
	/// Starts true and turns false only when the forced theme bundle is missing; it gates
	/// ContentDownloaded.
	/// </summary>
	private bool _bundleAvailable = true;

	public CruiseShipExcursionViewModel()
	{
	}

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		CruiseShipContext.SlotAssigned += CruiseShipContext_SlotAssigned;
		CruiseShipContext.SlotBought += CruiseShipContext_SlotBought;
		
		CruiseShipActiveState.ExcursionEnded += CruiseShipActiveState_ExcursionEnded;
		CruiseShipActiveState.ExcursionStarted += CruiseShipActiveState_ExcursionStarted;
		CruiseShipActiveState.ActiveSubStateTransition += CruiseShipActiveState_ActiveSubStateTransition;

		_context = CruiseShipManager.Instance.MyContext;

		// HasTimerInitialized lives on the manager, so the fetch deadline is set once for all
		// instances, e.g. a current time of 1000 plus a setting of 300 gives 1300.
		if (CruiseShipManager.Instance != null && !CruiseShipManager.Instance.HasTimerInitialized)
		{	//Initialize our time for our orderFetch.
			CruiseShipManager.Instance.OrderFetchTimer = SVTime.CurrentUnix() + (int)SVProtoDatabase.GetSetting("CruiseShipOrderFetchTime");
			CruiseShipManager.Instance.HasTimerInitialized = true;
 		}

		//Check for availability of the cruise bundle.
		if (CruiseShipManager.Instance.MyCruiseShipDAO != null && CruiseShipManager.Instance.MyCruiseShipDAO.CurrentCruise != null)
		{
			ProtoCruiseShipTheme themeData;
			// Prefers the theme already resolved on the context and falls back to looking up the
			// DAO's ThemeId.
			if (_context != null && _context.CurrentCruise != null && _context.CurrentCruise.ThemeData != null)
			{
				themeData = _context.CurrentCruise.ThemeData;
			}
			else
			{
				themeData = SVProtoDatabase.GetDataByTypeAndId<ProtoCruiseShipTheme>(CruiseShipManager.Instance.MyCruiseShipDAO.CurrentCruise.ThemeId);
			}
				
			// The bundle check only runs when the setting equals 1; with any other value, content
			// counts as downloaded.
			if (themeData != null && (int)SVProtoDatabase.GetSetting("ForceCruiseDLC") == 1)
			{
				SVAssetManager.LoadedBundle bundle = SVAssetManager.FindLoadedBundle("cruisethemes", themeData.themeBundleName);
				if (bundle == null)
				{
					_bundleAvailable = false;
					StatManager.Instance.TrackCount("hud_clicks", "cruise_ui", "dlc_not_working", 1);
				}
			}
		}
	}

	private void CruiseShipActiveState_ExcursionEnded()
	{
		NotifyAllPropertiesChanged();
	}

	private void CruiseShipActiveState_ActiveSubStateTransition(Solid.State.ISolidState obj)
	{
		NotifyPropertyChanged("AreOrdersLoaded");
	}
	
	private void CruiseShipActiveState_ExcursionStarted()
	{
		NotifyAllPropertiesChanged();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		if (_context != null && _context.Slots.Count > 0)
		{
			// Only the last slot in the list has its WasRecentlyBuyable flag cleared.
			_context.Slots[_context.Slots.Count - 1].WasRecentlyBuyable = false;
		}
			
		CruiseShipContext.SlotAssigned -= CruiseShipContext_SlotAssigned;
		CruiseShipContext.SlotBought -= CruiseShipContext_SlotBought;

		CruiseShipActiveState.ExcursionEnded -= CruiseShipActiveState_ExcursionEnded;
		CruiseShipActiveState.ExcursionStarted -= CruiseShipActiveState_ExcursionStarted;
		CruiseShipActiveState.ActiveSubStateTransition -= CruiseShipActiveState_ActiveSubStateTransition;
	}

	private void CruiseShipContext_SlotBought(int obj)
	{
		NotifyPropertyChanged("Visitors");
	}

	private void CruiseShipContext_SlotAssigned(VisitorSlotModel obj)
	{
	}
	
	public void OnOptInButtonClicked()
	{
		StatManager.Instance.TrackCount("game_actions", "cruise_opt", "click_optin_visitor_tab", 0);
		SVUIManager.Instance.CloseAllDialogs();
		AllianceManager.OpenManagerOrLockedDialog(false, null, BeachClubDialog.ViewState.Join);
	}

	public List<VisitorSlotModel> Visitors
	{
		get
		{
			List<VisitorSlotModel> Visitors;
			if (CruiseShipManager.Instance.IsIntroFtueState())
			{
				// Copies the list, so sorting and removal never change the context's own slots.
				Visitors = new List<VisitorSlotModel>(_context.FtueSlots);
			}
			else
			{
				Visitors = new List<VisitorSlotModel>(_context.Slots);
			}
			
			Visitors.Sort((VisitorSlotModel a, VisitorSlotModel b) =>
			{
				//Prevent Null Exceptions.
				if (a == null || b == null)
				{
					CruiseShipManager.Error("One of the items in visitor list is null! Can't sort.");
					return 0;
				}

				// Orders slots first by the numeric value of their state enum.
				int comparison = (int)a.State - (int)b.State;
					
				if (comparison == 0 && (int)a.State == (int)VisitorSlotModel.VisitorSlotState.ACTIVE)
				{
					// Two active slots are ordered earliest start first; the timestamp difference
					// is cast to int.
					return (int)(a.MarketEntity.GetStartTimestamp() - b.MarketEntity.GetStartTimestamp());
				}
				else if (comparison == 0 && a.State == VisitorSlotModel.VisitorSlotState.EMPTY)
				{
					// Two empty slots are ordered highest Index first.
					return b.Index - a.Index;
				}
					
				return comparison;
			});
				
			// The flag is set at the first LOCKED slot and every later LOCKED slot is removed, so
			// at most one locked slot is shown.
			bool foundFirstUnlocked = false;
			for (int i = 0; i < Visitors.Count; i++)
			{
				if (Visitors[i].State == VisitorSlotModel.VisitorSlotState.LOCKED)
				{
					if (foundFirstUnlocked)
					{
						Visitors.RemoveAt(i);
						// Steps back so the element that shifted into position i is not skipped.
						i--;
					}
						
					foundFirstUnlocked = true;
				}
			}

			return Visitors;
		}
	}
	
	public bool InCooldown
	{
		get { return CruiseShipManager.Instance.GetStateName() == typeof(CruiseShipCooldownState).Name; }
	}
	
	public bool ContentDownloaded
	{
		get
		{
			if (_bundleAvailable)
			{
				return true;
			}

			return false;
		}
	}

	public bool IsExcursionActive
	{
		get
		{
			return _context != null && _context.CurrentCruise != null && (_context.CurrentCruise.IsExcursionActive || IsFtueState);
		}
	}

	public List<CruiseShipActiveMemberModel> ClubMembers
	{
		get
		{
			List<CruiseShipActiveMemberModel> clubMembers = new List<CruiseShipActiveMemberModel>();
			// Keeps only active members that SocialManager finds as friends, then sorts them by
			// CurrentHappiness, highest first.
			foreach (CruiseShipActiveMemberModel member in _context.GetCurrentActiveClubMembers().Values)
			{
				//Only add the member if they are actually a friend.
				Friend friend = SocialManager.Instance.GetFriendByPID(member.Id);
				if (friend != null)
				{
					clubMembers.Add(member);
				}
			}

			clubMembers.Sort((CruiseShipActiveMemberModel a, CruiseShipActiveMemberModel b) =>
			{
				if (a == null || b == null)
				{
					CruiseShipManager.Error("One of the items in active guild member list is null! Can't sort.");
					return 0;
				}
				return b.CurrentHappiness - a.CurrentHappiness;
			});

			return clubMembers;
		}
	}

	[Observe(ObserveFrequency.Second)]
	public long ExcursionTimeLeft
	{
		get
		{
			if (_context == null || _context.CurrentCruise == null)
			{
				// -1 marks missing cruise data.
				return -1;
			}
			return _context.CurrentCruise.ExcursionTimeRemaining;
		}
	}

	[Observe(ObserveFrequency.Second)]
	public long TimeUntilNextExcursion
	{
		get
		{
			if (_context == null || _context.CurrentCruise == null)
			{
				return -1;
			}

			if (_context.CurrentCruise.IsExcursionActive)
			{
				return 0;
			}
			else
			{
				// Seconds until the next excursion, measured from server time, e.g. a start of
				// 5000 and a server time of 4700 give 300; the value goes negative once the start
				// has passed.
				return (int)(_context.CurrentCruise.NextExcursionStartTimestamp - NetStatus.ServerTime);
			}
		}
	}

	public bool AreOrdersLoaded
	{
		get
		{
			// FTUE, not being opted in, and missing content all report loaded, so the loading view
			// is not shown in those cases.
			if (IsFtueState)
			{
				return true;
			}
				
			if (!IsPlayerOptedIn && !CruiseOptedStatus)
			{
				return true;
			}
				
			if (!ContentDownloaded)
			{
				return true;
			}
			
			if (_context == null || _context.CurrentCruise == null)
			{
				return false;
			}

			if (!_context.CurrentCruise.IsExcursionActive)
			{
				return false;
			}

			CruiseShipActiveState activeState = CruiseShipManager.Instance.GetState() as CruiseShipActiveState;
			if (activeState == null)
			{
				return false;
			}
	
			// Otherwise orders count as loaded only once an excursion is active and the active
			// state has initialized play; ActiveSubStateTransition re-raises this property.
			return activeState.IsPlayStateInitialized;
		}
	}

	public string GenusString
	{
		get
		{
			if (_context == null || _context.CurrentCruise == null)
			{
				return "no cruise data";
			}
			
			if (_context.CurrentCruise.IsExcursionActive)
			{
				// Only while an excursion runs does AreOrdersLoaded decide between "loaded" and
				// "loading"; every other case with a cruise is "cooldown".
				if (AreOrdersLoaded)
				{
					return "loaded";
				}
				return "loading";
			}
			
			return "cooldown";
		}
	}

	public bool HasClubMembers
	{
		// Rebuilds and filters the whole member list on each read.
		get { return ClubMembers.Count > 0; }
	}

	public int NumOrdersFilled
	{
		get
		{
			if (_context == null)
			{
				return -1;
			}

			return _context.OrdersFulfilledThisExcursion;
		}
	}

	public int PersonalGoal
	{
		get
		{
			if (_context == null || _context.MyData == null)
			{
				return -1;
			}
			return _context.MyData.personalGoal;
		}
	}

	public int BonusHappiness
	{
		get
		{
			System.Collections.Generic.List<BaseReward> recievedBonus = CruiseShipManager.Instance.GetExcursionCompleteReward();
			if (recievedBonus != null && recievedBonus.Count > 0)
			{
				// Uses only the first reward's quantity, whatever its item.
				return recievedBonus[0].Quantity;
			}

			return 0;
		}
	}

	public bool IsFtueState
	{
		get
		{
			return CruiseShipManager.Instance.IsIntroFtueState();
		}
	}
		
	public string Title
	{
		get
		{
			if (_context == null || _context.CurrentCruise == null)
			{
				return string.Empty;
			}

			ProtoCruiseShipTheme themeData = _context.CurrentCruise.ThemeData;
			return ProtoExtensions.GetItemName(themeData);
		} 
	}
		
	public bool ReachedExcursionBonus
	{
		get
		{
			int ordersDone = NumOrdersFilled;
			int reachedExcursionGoal = PersonalGoal;
			// A goal of zero never counts as reached; otherwise, e.g., 5 orders against a goal of
			// 5 counts as reached.
			if (reachedExcursionGoal == 0)
			{
				return false;
			}
			return ordersDone >= reachedExcursionGoal;
		}
	}

	[Observe(ObserveFrequency.Second)]
	public bool WaitingOnUpdate
	{
		// Also true when there is no next cruise, because TimeUntilNextCruise then returns 0.
		get { return TimeUntilNextCruise <= 0; }
	}

	public bool ShouldShowActualTimer
	{
		get
		{
			// Compares seconds with the setting, default 345600; with the defaults, both this and
			// ShouldShowEventTimer are false for values above 345600 up to 864000.
			return TimeUntilNextCruise <= SVProtoDatabase.GetSettingOrDefault("CruiseShipHideTimeCutoff", 345600);
		}
	}

	public bool ShouldShowEventTimer
	{
		get
		{
			return TimeUntilNextCruise > SVProtoDatabase.GetSettingOrDefault("CruiseShipEventTimeCutoff", 864000); 
		}
	}

	[Observe(ObserveFrequency.Second)]
	public long TimeUntilNextCruise
	{
		get
		{
			long left = 0;
			if (CruiseShipManager.Instance.MyCruiseShipDAO != null && CruiseShipManager.Instance.MyCruiseShipDAO.NextCruise != null)
			{
				// A server time of -1 falls back to the local Unix clock.
				if (NetStatus.ServerTime == -1)
				{
					left = CruiseShipManager.Instance.MyCruiseShipDAO.NextCruise.StartTimestamp - SVTime.CurrentUnix();
				}
				else
				{
					left = CruiseShipManager.Instance.MyCruiseShipDAO.NextCruise.StartTimestamp - NetStatus.ServerTime;
				}
			}

			// Clamped so that a start already passed reads 0 rather than a negative count.
			return (left >= 0) ? left : 0;
		}
	}

	[Observe(ObserveFrequency.Second)]
	public float OrdersFetchedTimer
	{
		get
		{
			float left = 0;
			if(CruiseShipManager.Instance != null)
			{
				// Seconds left until the deadline set in Initialize, clamped at zero.
				left = SVTime.SecondsUntil(CruiseShipManager.Instance.OrderFetchTimer);
			}
			return (left >= 0) ? left : 0;
		}
	}

	public bool IsJustStartedLoading
	{
		get
		{
			// True while more than the setting's seconds (default 270) remain, e.g. 290 seconds
			// left gives true and 200 gives false.
			if (OrdersFetchedTimer > SVProtoDatabase.GetSettingOrDefault("CruiseShipOrderShowTimer", 270))
			{
				return true;
			}
			return false;
		}
	}

	public bool IsPlayerOptedIn
	{
		get 
		{
			if (AllianceManager.CurrentAlliance != null && AllianceManager.CurrentAlliance.LocalPlayer != null)
			{
				// False when there is no current club or local player.
				return AllianceManager.CurrentAlliance.LocalPlayer.CruiseOptedIn;
			}
			return false;
		}
	}
		
	public bool CruiseOptedStatus
	{
		get 
		{
			return CruiseShipManager.Instance.CruiseOptedStatus;
		}
	}
}
