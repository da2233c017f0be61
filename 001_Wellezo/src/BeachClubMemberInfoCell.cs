/*
 * Backs one row of a beach club member list. Initialize takes an AllianceMemberInfo model and a
 * parent BeachClubInfoContents, whose Alliance decides whether the row belongs to the local
 * player's own club and what the local player may do. SetPlayerInfo subscribes to the member's
 * FriendInfoChanged event, resolves the Friend record (fetching it asynchronously when it is not
 * cached), reads the chat block state, then refreshes every bound property. Button handlers check
 * the Can* properties and hand the promote, demote, kick, block and cruise opt-in work to the
 * parent view model. OnDestroy removes the event subscription, so the member object stops calling
 * back into a destroyed cell.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Legacy.Wellezo.Dravalin.ZLocalization;
using Wellezo.Dravalin.Log;


public class BeachClubMemberInfoCell : ViewModelBase
{
	///
	/// serialized state
	///
	public SVTab cruiseOptInToggle;

	///
	/// Non-serialized state
	/// 
	const string lsYes = "Yes"; // Different to AllianceManager_Generic_ButtonYes_AllCaps as "YES" as used by Bowling was causing problems in Romanian
	const string lsNo = "No"; // string scope const as different to AllianceManager_Generic_ButtonNo_AllCaps as "NO" as used by Bowling was causing problems in Romanian
	
	/// <summary>
	/// Dialog localization keys for opting in; the Leader variants take a memberName parameter and
	/// are used when someone other than the member makes the change.
	/// </summary>
	const string lsOptInTitle = "AllianceInfoPanel_OptInTitle";
	const string lsOptInLeaderTitle = "AllianceInfoPanel_OptInLeaderTitle";
	const string lsOptInConfirm = "AllianceInfoPanel_OptInConfirm";
	const string lsOptInLeaderConfirm = "AllianceInfoPanel_OptInLeaderConfirm";
	const string lsOptingInBody = "AllianceInfoPanel_OptingInBody";
	
	/// <summary>
	/// Same pairing of plain and Leader keys, for opting out.
	/// </summary>
	const string lsOptOutTitle = "AllianceInfoPanel_OptOutTitle";
	const string lsOptOutLeaderTitle = "AllianceInfoPanel_OptOutLeaderTitle";
	const string lsOptOutConfirm = "AllianceInfoPanel_OptOutConfirm";
	const string lsOptOutLeaderConfirm = "AllianceInfoPanel_OptOutLeaderConfirm";
	const string lsOptingOutBody = "AllianceInfoPanel_OptingOutBody";

	AllianceInfo _alliance;
	AllianceMemberInfo _memberInfo;
	BeachClubInfoContents _parentViewModel;
	Friend _friend;
	/// <summary>
	/// Set only by OnOptionsButtonClicked; ShowOptions also requires the row to be in the local
	/// player's own club.
	/// </summary>
	bool _optionsOpened;
	/// <summary>
	/// Cached from the chat's hidden-message state in SetPlayerInfo, and changed afterwards only
	/// when the parent reports a successful block or unblock.
	/// </summary>
	bool _isBlocked;
	string _tooltipText;

	/// <summary>
	/// Display caps: LastWeekWRRPoints and GuestsSent clamp to these values and append "+" once the
	/// cap is reached.
	/// </summary>
	const int kMaxWrrAverageToDisplay = 25000;
	const int kMaxGuestSent = 50;

	#region ViewModel callbacks

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);

		// input model: AllianceMemberInfo
		if(models.Length > 0)
		{
			// Only an AllianceMemberInfo as the first model is accepted; anything else leaves the
			// member null, and the bound properties fall back to placeholders such as "??", 0 or
			// false.
			if(models[0] is AllianceMemberInfo)
			{
				_memberInfo = models[0] as AllianceMemberInfo;
			}
		}

		// pass ui container
		_parentViewModel = parent as BeachClubInfoContents;
		// Without a BeachClubInfoContents parent, _alliance stays null, so IsPlayerAlliance is
		// false and every Can* check fails.
		if(_parentViewModel != null)
		{
			_alliance = _parentViewModel.Alliance;
		}

		// _memberInfo is already set above, so SetPlayerInfo's unsubscribe-then-subscribe leaves
		// exactly one FriendInfoChanged handler rather than two.
		SetPlayerInfo(_memberInfo);

		// assign the value from model
		if (_memberInfo != null && cruiseOptInToggle != null)
		{
			this.cruiseOptInToggle.IsActive = _memberInfo.CruiseOptedIn;				
		}

		// This is the only place the tooltip text is computed, so it is not recalculated when the
		// cruise state changes later.
		SetTooltipText(_memberInfo);
	}

	/// <summary>
	/// Also used as the FriendInfoChanged handler, so the event re-enters here with the same
	/// member. The old subscription is removed before the new one is added, which keeps one handler
	/// per cell.
	/// </summary>
	public void SetPlayerInfo(AllianceMemberInfo memberInfo)
	{
		if (_memberInfo != null)
		{
			_memberInfo.FriendInfoChanged -= SetPlayerInfo;
		}

		_memberInfo = memberInfo; 

		if (_memberInfo != null)
		{
			_memberInfo.FriendInfoChanged += SetPlayerInfo;

			string pid = _memberInfo.Id;
			// When the cached lookup returns null, data is fetched for this one id; the callback
			// repeats the lookup and notifies Friend, so bindings and OpenRichProfile pick up the
			// record once it arrives.
			_friend = SocialManager.Instance.GetFriendByPID(pid, false); 
			if (_friend == null)
			{
				SocialManager.Instance.GetGameDataForFriends(new List<string>() {pid}, () =>
				{
					_friend = SocialManager.Instance.GetFriendByPID(pid, false);
					NotifyPropertyChanged("Friend");
				}, null, true);
			}

			if (AllianceChatManager.ChatConversation != null)
			{
				// The block state reflects whether the chat hides this player's messages; it is
				// left unchanged when there is no chat conversation.
				_isBlocked = AllianceChatManager.ChatConversation.ArePlayerIdMessagesHidden(_memberInfo.Id);
			}
		}
		
		// This also runs for a null member, so the bindings switch to their placeholder values.
		NotifyAllPropertiesChanged();
	}

	private void SetTooltipText(AllianceMemberInfo memberInfo)
	{
		// Only leaders and moderators of the local player's own club get a tooltip; otherwise
		// _tooltipText stays null. Outside the cooldown state the text is Tooltip1. In cooldown, a
		// member who has not started cruise V3 gets Tooltip2, and one who has started gets
		// Tooltip3. These are the same conditions CanToggleCruiseOptIn checks for leaders.
		if(CanShowTooltip)
		{
			if (!(CruiseShipManager.Instance.GetState() is CruiseShipCooldownState))
			{
				_tooltipText = ZLoc.T("Dialogs", "AllianceInfoPanel_Cruise_Tooltip1");
			}
			else if (!memberInfo.CruiseV3Started)
			{
				_tooltipText = ZLoc.T("Dialogs", "AllianceInfoPanel_Cruise_Tooltip2");
			}
			else 
			{
				_tooltipText = ZLoc.T("Dialogs", "AllianceInfoPanel_Cruise_Tooltip3");
			}
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		if (_memberInfo != null)
		{
			_memberInfo.FriendInfoChanged -= SetPlayerInfo;
			_memberInfo = null;
		}
	}

	public void SetScrollableHitZone(GameObject hitZone)
	{
		if(hitZone != null)
		{
			// Each child BoxCollider forwards press and drag events to hitZone, so a drag that
			// starts on this cell still reaches the scrollable area.
			BoxCollider[] childColliders = GetComponentsInChildren<BoxCollider>();
			foreach (BoxCollider collider in childColliders)
			{
				UIForwardEvents forwardEvents = collider.gameObject.AddComponent<UIForwardEvents>();
				forwardEvents.onPress = true; 
				forwardEvents.onDrag = true;
				forwardEvents.target = hitZone;
			}
		}
	}
	#endregion

	// Direct UI Callbacks
	public void OpenRichProfile()
	{
		// The profile needs the Friend record, which may still be loading from the fetch started
		// in SetPlayerInfo; until it arrives, the tap does nothing.
		if(_memberInfo == null || _friend == null)
		{
			return;
		}

		// Any profile dialog already open is closed first, so only one is shown.
		SVUIManager.Instance.CloseDialogsByType<RichProfileDialog>();

		RichProfileDialog dlg = SVUIManager.Instance.OpenCustomDialog<RichProfileDialog>();
		if(dlg != null)
		{
			dlg.Initialize(null, _friend, _alliance);
		}
	}

	// Opt in / Leader Options
	public void OnOptionsButtonClicked()
	{
		// The options panel opens only on other members of the local player's own club, and only
		// for a leader or moderator; each click toggles it.
		if (!IsPlayerAlliance)
		{
			return;
		}

		if(IsPlayer)
		{
			return;
		}

		if (!_alliance.LocalPlayerIsLeader && !_alliance.LocalPlayer.IsLeader
			&& !_alliance.LocalPlayerIsModerator && !_alliance.LocalPlayerIsModerator)
		{
			return;
		}

		_optionsOpened = !_optionsOpened;
		NotifyPropertyChanged("ShowOptions");
	}

	public void OnCruiseOptInToggleClick()
	{
		if (!CanToggleCruiseOptIn)
		{
			return;
		}
		
		// Passes the model's current state; confirmOptInOut then asks to switch to the opposite
		// state.
		confirmOptInOut(_memberInfo.CruiseOptedIn);
	}
	
	/// <summary>
	/// Opens a No/Yes confirmation for flipping the member's cruise opt-in. The member acting on
	/// their own row gets the plain keys, which the dialog localizes; anyone else gets a title and
	/// body localized here with the member name inserted. A count stat is tracked when the dialog
	/// opens (initiate_*) and again on confirm (confirm_*). Both are tagged Self or Other_player,
	/// the current cruise id or cruise_not_active, and the current club id.
	/// </summary>
	public void confirmOptInOut(bool currentOptInState)
	{
		var isOptingIn = !currentOptInState;
		string title = string.Empty;
		string bodyText = string.Empty;

		// Setup the stats tracking
		string reviewStatCurrent = "game_actions";
		string reviewStatOriginal = "cruise_opt"; // * parent tag
		string reviewStatCurrentSelection = string.Empty; // ^ child tag for current selection
		string reviewStatConfirm = string.Empty; // ^ child tag for confirm selection
		string cruise = "cruise_not_active";
		string player = string.Empty;
		SVGenericMultifunctionDialog dialog = new SVGenericMultifunctionDialog();

		reviewStatCurrentSelection = isOptingIn ? "initiate_optin" : "initiate_optout";
		reviewStatConfirm = isOptingIn ? "confirm_optin" : "confirm_optout";
		CruiseShipContext csc = new CruiseShipContext();

		if (csc.CurrentCruise != null)
		{
			cruise = csc.CurrentCruise.Id;
		}

		//======== Self (Self opt-in/opt-out) ========

		if (IsPlayer)
		{
			bodyText = isOptingIn ? lsOptInConfirm : lsOptOutConfirm;
			title = isOptingIn? lsOptInTitle : lsOptOutTitle;

			// The button order No, Yes matches the callback array below: index 0 only closes, and
			// index 1 applies the change.
			dialog = SVGenericMultifunctionDialog.OpenLocalizedWithRedButton(title, bodyText, new string[] { lsNo, lsYes });

			// Self
			player = "Self";

			// review stat - current selection
			StatManager.Instance.TrackCount(reviewStatCurrent, reviewStatOriginal, reviewStatCurrentSelection,
											player, cruise, WellezoConvert.ToStringInvariant(AllianceManager.CurrentAlliance.Id),
											0);
		}
		//======== Club leader toggling player's opt-in/opt-out ========
		else
		{
			bodyText = isOptingIn ? ZLoc.T2("Dialogs", lsOptInLeaderConfirm,
			                               "memberName", this.MemberName) :
							  		ZLoc.T2("Dialogs", lsOptOutLeaderConfirm,
					          "memberName", this.MemberName);

			title = isOptingIn ? ZLoc.T2("Dialogs", lsOptInLeaderTitle, "memberName", this.MemberName) :
					  			  ZLoc.T2("Dialogs", lsOptOutLeaderTitle, "memberName", this.MemberName);

			dialog = SVGenericMultifunctionDialog.OpenWitRedButton(title, bodyText,
			                                                               new string[] { ZLoc.T2("Dialogs", lsNo), ZLoc.T2("Dialogs", lsYes) });

			// Other player
			player = "Other_player";

			// review stat - current selection
			StatManager.Instance.TrackCount(reviewStatCurrent, reviewStatOriginal, reviewStatCurrentSelection,
											player, cruise, WellezoConvert.ToStringInvariant(AllianceManager.CurrentAlliance.Id),
											0);
		}

		//======== Callbacks ========

		dialog.SetButtonCallbacks(new System.Action[]
		                          {
			delegate
			{
				if (dialog != null) dialog.Close();
			},
			delegate
			{
				// On confirm, the toggle is flipped from the model's value and copied back into
				// the model before the parent sends the change. For example, opted in true gives a
				// toggle of false and a model value of false.
				StatManager.Instance.TrackCount(reviewStatCurrent, reviewStatOriginal, reviewStatConfirm,
				                                player, cruise, WellezoConvert.ToStringInvariant(AllianceManager.CurrentAlliance.Id),
				                                0);
				// Change state of UI element
				cruiseOptInToggle.IsActive = !this._memberInfo.CruiseOptedIn;
				_memberInfo.CruiseOptedIn = this.cruiseOptInToggle.IsActive;
				
				// Call toggle cruise opt in function
				this._parentViewModel.ToggleCruiseOptIn(this._memberInfo, IsPlayer, _friend);

				dialog.SetLocKeys(title, bodyText);

				if (dialog != null) dialog.Close();
			}
		});
	}

	public void OnPromoteButtonClicked()
	{
		if (!CanPromote)
		{
			return;
		}

		_parentViewModel.PromotePlayer(_memberInfo);
	}

	public void OnDemoteButtonClicked()
	{
		if (!CanDemote)
		{
			return;
		}

		_parentViewModel.DemotePlayer(_memberInfo);
	}

	public void OnBlockButtonClicked()
	{
		// Blocks or unblocks depending on the cached state. The flag and its label key change only
		// when the parent's callback reports success, so a failed request leaves the button as it
		// was.
		if (IsBlocked)
		{
			_parentViewModel.UnblockPlayer(_memberInfo, (bool res) =>
			{
				if (res)
				{
					_isBlocked = false;
					NotifyPropertyChanged("IsBlocked");
					NotifyPropertyChanged("BlockedLocKey");
				}
			});
		}
		else
		{
			_parentViewModel.BlockPlayer(_memberInfo, (bool res) =>
			{
				if (res)
				{
					_isBlocked = true;
					NotifyPropertyChanged("IsBlocked");
					NotifyPropertyChanged("BlockedLocKey");
				}
			});
		}
	}

	public void OnKickButtonClicked()
	{
		if (!CanKick)
		{
			return;
		}

		_parentViewModel.KickPlayer(_memberInfo);
	}

	#region Binded Properties
	public string MemberName
	{
		get
		{
			if(_memberInfo == null)
			{
				return "??";
			}
			return _memberInfo.FriendInfo.FarmName;
		}
	}

	public int Level
	{
		get
		{
			if(_memberInfo == null)
			{
				return 0;
			}
			return _memberInfo.FriendInfo.Level;
		}
	}

	public string LastWeekWRRPoints
	{
		get
		{
			int wrrPoints = 0;

			if (_memberInfo != null)
			{
				// For example, WcpPrevPts 31200 is clamped to 25000 and shown as that number
				// followed by "+", while 8000 is shown with no suffix.
				wrrPoints = Math.Min(kMaxWrrAverageToDisplay, _memberInfo.WcpPrevPts);
			}

			return LocaleFormatter.formatNumber(wrrPoints, "number", false) +
				((wrrPoints == kMaxWrrAverageToDisplay && wrrPoints != 0) ? "+" : string.Empty);
		}
	}

	public int BoostsUsed
	{
		get
		{
			return 0;
		}
	}

	public string GuestsSent
	{
		get
		{
			long knightsDonated = 0;

			if (_memberInfo != null)
			{
				// For example, 73 donated shows "50+" and 12 shows "12".
				knightsDonated = Math.Min(kMaxGuestSent, _memberInfo.KnightsDonated);
			}

			return WellezoConvert.ToStringInvariant(knightsDonated) +
				((knightsDonated == kMaxGuestSent && knightsDonated != 0) ? "+" : string.Empty);
		}
	}

	// helper functions
	public bool IsPlayer
	{
		get
		{
			if(_memberInfo == null)
			{
				return false;
			}
			// Compares the member id string with the local player id converted to an
			// invariant-culture string.
			return (_memberInfo.Id == WellezoConvert.ToStringInvariant(SVGameManager.PlayerID));
		}
	}

	public bool IsPlayerAlliance
	{
		get
		{
			// True only when the shown club has the same id as the local player's current club;
			// false when either one is missing.
			return (_alliance != null && AllianceManager.CurrentAlliance != null && AllianceManager.CurrentAlliance.Id == _alliance.Id);
		}
	}

	public bool ShouldShowMoreOptions
	{
		get
		{
			return IsPlayerAlliance && !IsPlayer;
		}
	}

	public Friend MemberAsFriend
	{
		get
		{
			return _friend;
		}
	}

	// Management (Promote/Demote/Kick) and Role Attributes
	
	public bool IsClubLeader
	{
		get
		{
			return _memberInfo != null && _memberInfo.IsLeader;
		}
	}
	
	public bool IsClubModerator
	{
		get
		{
			return _memberInfo != null && _memberInfo.IsModerator;
		}
	}
	
	public bool CanPromote
	{
		get	
		{
			// Allowed in the local player's own club in three cases: the local player is a leader
			// (by either flag) and the member is not a leader; the local player is a moderator (by
			// either flag) and the member is not a moderator; or the row is the local player's
			// own.
			bool canPromote = IsPlayerAlliance && _memberInfo != null && 
				(((_alliance.LocalPlayerIsLeader || _alliance.LocalPlayer.IsLeader) && !_memberInfo.IsLeader) ||
					((_alliance.LocalPlayerIsModerator || _alliance.LocalPlayer.IsModerator) && !_memberInfo.IsModerator) ||
					IsPlayer);

			return canPromote;
		}
	}
	
	public bool CanDemote
	{
		get
		{
			// Uses the same conditions as CanPromote.
			bool canDemote = IsPlayerAlliance && _memberInfo != null &&
				(((_alliance.LocalPlayerIsLeader || _alliance.LocalPlayer.IsLeader) && !_memberInfo.IsLeader) ||
					((_alliance.LocalPlayerIsModerator || _alliance.LocalPlayer.IsModerator) && !_memberInfo.IsModerator) ||
					IsPlayer);

			return canDemote;
		}
	}
	
	public bool CanKick
	{
		get
		{
			// Leaders may kick from any member row; moderators only from rows of members who are
			// not leaders.
			bool canKick = IsPlayerAlliance && _memberInfo != null &&
				(_alliance.LocalPlayer.IsLeader ||
					(_alliance.LocalPlayer.IsModerator && !_memberInfo.IsLeader));
					
			return canKick;

		}
	}
	
	public string RoleLocKey
	{
		get
		{
			if (_memberInfo == null)
			{
				return "??";
			}

			// Leader takes precedence over moderator when both flags are set.
			return _memberInfo.IsLeader ? "RichProfile_Guild_Leader" :
				_memberInfo.IsModerator ? "RichProfile_Guild_Moderator" : "RichProfile_Guild_Member";
		}
	}
	
	public bool IsBlocked
	{
		get
		{
			return _isBlocked;
		}
	}
	
	public string BlockedLocKey
	{
		get
		{
			if (_memberInfo == null)
			{
				return "??";
			}

			return IsBlocked ? "AllianceCommon_Unblock" : "AllianceCommon_Block";
		}
	}
	
	//===========
	// OPT-IN
	//===========
	
	public bool ShowOptions
	{
		get
		{
			// Also requires the local player's own club, so a flag left open hides once the shown
			// club no longer matches.
			return _optionsOpened && IsPlayerAlliance;
		}
	}
	
	public bool CanToggleCruiseOptIn
	{
		get
		{
			// Requires the member to have started cruise V3. The member may toggle their own
			// opt-in at any time. A leader (on any member) or a moderator (on non-leaders only)
			// may toggle it only while the cruise ship manager is in its cooldown state.
			bool canToggleCruiseOptIn = IsPlayerAlliance && _memberInfo != null && _memberInfo.CruiseV3Started &&
				(((this._alliance.LocalPlayer.IsLeader
				   || (this._alliance.LocalPlayer.IsModerator && !_memberInfo.IsLeader)) &&
					  CruiseShipManager.Instance.GetState() is CruiseShipCooldownState)
				 || IsPlayer);

			return canToggleCruiseOptIn;
		}
	}
	
	public bool IsOptedIn
	{
		get
		{
			return (_memberInfo != null && _memberInfo.CruiseOptedIn);
		}
	}
		
	public bool IsCruiseOptInActive
	{
		get
		{
			// Level falls back to 0 when there is no member.
			return (Level >= CruiseShipManager.UnlockLevel && CruiseShipManager.Instance.HasStartedCruiseV3);
		}
	}
	
	public bool CanShowTooltip
	{
		get
		{
			if( IsPlayerAlliance &&
				_memberInfo != null &&
				(_alliance.LocalPlayer.IsLeader || _alliance.LocalPlayer.IsModerator) )
			{
				return true;
			}
			return false;
		}
	}
	
	public string GetTooltipText
	{
		get
		{
			return _tooltipText;
		}
	}
	#endregion
}
