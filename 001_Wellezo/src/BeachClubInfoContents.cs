/*
 * Shows one club (the one the parent view model is viewing) as bindable header properties plus a
 * member list streamed into a scroll panel, and runs member management actions on it.
 * RefreshContents starts four asynchronous refreshes, and each completion calls RefreshIfReady. On
 * the fourth call it sorts the members into _players and resets the streaming data manager. That
 * manager then pulls slices through PerformFetch and fills cells through PopulateCell, and the
 * first fetch moves the view from Loading to Ready. Promote, demote, kick, block and unblock send
 * their requests through CommonAsyncProcess, which confirms, waits on the request and then reports
 * the outcome in the same dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Legacy.Wellezo.Dravalin.GuildsV2;
using Legacy.Wellezo.Dravalin.LambdaModel;
using Legacy.Wellezo.Dravalin.MarketV2Entity;
using Legacy.Wellezo.Dravalin.ZLocalization;

using ProtocolValue = System.Double;
using VInt = System.Int64;

public partial class BeachClubInfoContents : BeachClubBaseContents, ISVStreamingScrollPanel
{
	/// <summary>
	/// Loading is set while a refresh is in flight and blocks new refreshes. Ready is set by the
	/// first fetch after loading and is required before leaving. None is the state before the first
	/// refresh.
	/// </summary>
	public enum ViewState
	{
		Loading,
		Ready,
		None
	}

	[SerializeField] protected GameObject scrollableHitZone;
	[SerializeField] protected SVStreamingScrollPanelDataManager streamingDataManager;

	/// <summary>
	/// Sorted members, boxed as objects for the streaming panel. It is null until the first full
	/// load completes, and PerformFetch serves nothing while it is null.
	/// </summary>
	private List<object> _players;

	/// <summary>
	/// Counts finished refresh requests since the last RefreshContents; the grid is built when this
	/// reaches exactly four.
	/// </summary>
	private int _contentsReadyToShow;

	private ViewState _currentState;
	/// <summary>
	/// The setter raises a change only when the value actually changes. The methods below assign
	/// _currentState directly and notify all properties instead.
	/// </summary>
	public ViewState CurrentState
	{
		get { return _currentState; }
		private set
		{
			if (_currentState != value)
			{
				_currentState = value;
				NotifyPropertyChanged("CurrentState");
			}
		}
	}

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize (parent, models);

		// Set to None directly, without notification, so the Loading guard in RefreshContents
		// cannot block the first load.
		_currentState = ViewState.None;
		RefreshContents();
	}

	AllianceInfo _currentAlliance = null;
	/// <summary>
	/// Placeholder text for the club name and member count while no club is viewed.
	/// </summary>
	const string kUnknownAllianceInfo = "??";

	// From BeachClubBaseContents
	public override void RefreshContents()
	{
		// Already loading, so don't do anything.
		if (_currentState == ViewState.Loading)
		{
			return;
		}

		// Required data check
		if (Alliance == null)
		{
			return;
		}
		// Keeps the alliance this load started for; Alliance itself always reads the parent's
		// current value.
		_currentAlliance = Alliance;

		// Start performance test
		_contentsReadyToShow = 0;
		// The counter is reset before the state change, and both happen before any request starts.
		// Completions from this load add to the counter, and a second call during the load returns
		// at the guard above.
		_currentState = ViewState.Loading;
		NotifyAllPropertiesChanged();
		StatManager.Instance.InitTrackPerf(PERF_TRACK_MY_CLUB);

		// Refresh alliance data - will get member list
		Alliance.Refresh(delegate (Legacy.Wellezo.Dravalin.GuildsV2.CallbackArgs result)
		{
			if (this == null) { return; } // abort if destroyed (Rule 2)

			if (_parentViewModel.HandleFatalError(result))
			{
				return;
			}

			RefreshIfReady();
		});
		Alliance.RefreshMembers(delegate (Legacy.Wellezo.Dravalin.GuildsV2.CallbackArgs result)
		{
			if (this == null) { return; } // abort if destroyed (Rule 2)

			if (_parentViewModel.HandleFatalError(result))
			{
				return;
			}

			RefreshIfReady();
		});
		AllianceManager.forcePollRequest = true;
		// This completion has no destroyed check of its own; RefreshIfReady performs one once the
		// count reaches four.
		AllianceManager.Refresh(delegate
		{
			RefreshIfReady();
		});

		// RefreshIfReady is passed directly as the callback and is one of the four counted
		// completions.
		Alliance.RefreshMemberSummaryBlobs(RefreshIfReady);

		// Refresh cruise league data
		if (SVExtensions.IsNullOrEmpty(Alliance.CruiseLeague))
		{
			_league = null;
		}
		else
		{
			_league = SVProtoDatabase.GetDataByTypeAndId<ProtoRealLeague>(Alliance.CruiseLeague);
			NotifyAllCruisePropertiesChanged();
		}
	}

	void NotifyAllCruisePropertiesChanged()
	{
		NotifyPropertyChanged("CanShowCruiseLeague");
		NotifyPropertyChanged("CruiseLeagueIcon");
		NotifyPropertyChanged("CruiseLeagueLevel");
		NotifyPropertyChanged("IsCruiseDiamondLeague");
	}

	void RefreshIfReady()
	{
		++_contentsReadyToShow;
		// Tested with equality, so a fifth call does not rebuild the grid. The view stays Loading
		// here until PerformFetch switches it to Ready.
		if (_contentsReadyToShow == 4)
		{
			if (this == null) { return; } // abort if destroyed (Rule 2)
			if (Alliance == null) { return; }

			// Show contents
			PopulatePlayerGrid(Alliance.Members);

			// End performance test
			StatManager.Instance.CompleteTrackPerf(PERF_TRACK_MY_CLUB);
		}
	}

	/// <summary>
	/// Works on a copy from GetRange, so the alliance's own list is not reordered. If the local
	/// player is in a list of more than one, they are pulled out. The rest are sorted by Stars
	/// descending, with FarmName ascending as the tie-break when both have FriendInfo, and the
	/// local player is put back at index 0. Example: the local player with 3 stars and others A 5,
	/// B 9, C 9 gives local, B, C, A. A null list leaves _players and the panel untouched.
	/// </summary>
	private void PopulatePlayerGrid(List<AllianceMemberInfo> players)
	{
		if (players != null)
		{
			// Leave head at top, bring to front?
			bool isHeadAtTopFront = false;
			List<AllianceMemberInfo> newPlayers = players.GetRange(0, players.Count);
			if (AllianceManager.CurrentAlliance != null && newPlayers.Contains(AllianceManager.CurrentAlliance.LocalPlayer) && newPlayers.Count > 1)
			{
				isHeadAtTopFront = true;
				newPlayers.Remove(AllianceManager.CurrentAlliance.LocalPlayer);
			}

			// Sort remaining guys
			newPlayers.Sort(new Comparison<AllianceMemberInfo>(delegate (AllianceMemberInfo a, AllianceMemberInfo b)
			{
				// b and a are swapped for descending order. When either FriendInfo is null a tie
				// stays at 0, and List.Sort does not keep the order of such entries.
				int res = b.Stars.CompareTo(a.Stars);
				if (res == 0 && a.FriendInfo != null && b.FriendInfo != null)
				{
					res = a.FriendInfo.FarmName.CompareTo(b.FriendInfo.FarmName);
				}

				return res;
			}));

			// Leave head at top, bring to front?
			if (isHeadAtTopFront)
			{
				newPlayers.Insert(0, AllianceManager.CurrentAlliance.LocalPlayer);
			}

			// Show contents
			_players = new List<object>(System.Linq.Enumerable.Cast<object>(newPlayers));
			if (streamingDataManager != null)
			{
				streamingDataManager.Reset(true);
			}
		}
	}

	/// <summary>
	/// Called by the streaming data manager for a window of rows, which GetRangeSafe cuts from
	/// _players. Nothing is sent to the callback while _players or the callback is null.
	/// </summary>
	public void PerformFetch(int fetchOffset, int fetchLimit, SVStreamingScrollPanelDataManager.FetchDataCallback callback)
	{
		if (_players != null && callback != null)
		{
			callback(fetchOffset, fetchLimit, _players.GetRangeSafe(fetchOffset, fetchLimit));

			// HACK: For some reason if streamingDataManager only has one data element, the dragPanel
			// will be 1px off in the x axis for some reason when it should be zero.
			if (streamingDataManager != null && streamingDataManager.StreamingPanel != null && streamingDataManager.StreamingPanel.DragPanel != null &&
			    _currentState != ViewState.Ready)
			{
				streamingDataManager.StreamingPanel.DragPanel.ResetPosition();
				_currentState = ViewState.Ready;
				NotifyAllPropertiesChanged();
			}
		}
	}

	public void PopulateCell(GameObject cell, object data)
	{
		// The cast holds because data comes from _players, which is filled only with
		// AllianceMemberInfo objects.
		AllianceMemberInfo memberInfo = (AllianceMemberInfo)data;

		BeachClubMemberInfoCell comp = cell.GetComponent<BeachClubMemberInfoCell>();
		if (comp)
		{
			comp.Initialize(this, memberInfo);
			comp.SetScrollableHitZone(scrollableHitZone);
		}
	}

	public void OnBackButtonClicked()
	{
		_parentViewModel.OnBackButtonClicked();
	}

	public void OnJoinButtonClicked()
	{
		// Make sure they cannot join a club that's already their own.
		if (IsPlayerAlliance == true)
		{
			return;
		}

		// The level gate uses the viewed club's requirement, and the toaster shows that level for
		// five seconds.
		if (SVLevelManager.Instance.Level < Alliance.LevelRequirement)
		{
			string message = ZLoc.T2("Dialogs", "AllianceManager_Tooltip_MinLevelNotMet", "level", Alliance.LevelRequirement);
			ToasterHelper.ShowInfoToaster(message, 5f);
			return;
		}

		// Only joins from the Join and FeaturedClubs origins are counted. The Join case is split
		// by whether the join page was showing search results. From any other origin the join
		// still proceeds, with no count.
		switch (_parentViewModel.GetPreviousState())
		{
		case BeachClubDialog.ViewState.Join:
		{
			string type = "join_co-op";
			if (BeachClubJoinContents.GetCurrentState() == BeachClubJoinContents.ViewState.ViewResults)
			{
				type = "search_co-op";
			}
			StatManager.Instance.TrackCount("game_actions", "beach_club", type, "join", Alliance.Id);
			break;
		}
		case BeachClubDialog.ViewState.FeaturedClubs:
			StatManager.Instance.TrackCount("game_actions", "beach_club", "featured_co-op", "join", Alliance.Id);
			break;
		}

		_parentViewModel.JoinAlliance(Alliance, null);
	}

	public void OnLeaveButtonClicked()
	{
		if (_currentState != ViewState.Ready) // View must be the right state
		{
			return;
		}

		if (Alliance != AllianceManager.CurrentAlliance) // View must be of the current alliance
		{
			return;
		}

		StatManager.Instance.TrackCount("game_actions", "beach_club", "manage_co-op", "leave", Alliance.Id);

		_parentViewModel.LeaveAlliance();
	}

	public void OnInviteButtonClicked()
	{
		// Players without Facebook authentication get the connect dialog instead of the invite
		// screen. The add_member count below is recorded on both paths.
		if (!SocialManager.IsFacebookAuthenticated)
		{
			FriendsConnectDialog dialog = SVUIManager.Instance.OpenCustomDialog<FriendsConnectDialog>();
			if (dialog != null)
			{
				dialog.onlyFacebook = Legacy.Wellezo.Dravalin.WellezoMiSocial.AnyFriendChannels();
			}
		}
		else
		{
			MFSMainDialog.ShowAllianceInviteMFS();
		}

		StatManager.Instance.TrackCount("game_actions", "beach_club", "manage_co-op", "add_member", Alliance.Id);
	}

	public void OnEditButtonClicked()
	{
		StatManager.Instance.TrackCount("game_actions", "beach_club", "manage_co-op", "edit", Alliance.Id);
		_parentViewModel.SwitchToCreateContents();
	}

	public void OnChatButtonClicked()
	{
		StatManager.Instance.TrackCount("game_actions", "beach_club", "manage_co-op", "chat", Alliance.Id);
		_parentViewModel.GotoClubChat();
	}

	// Alliance Members
	private const string PERF_TRACK_MY_CLUB = "BeachClub_MyClub";

	/// <summary>
	/// Read through the parent on every access, so every property below follows whichever club the
	/// parent is viewing; most fall back to a default when it is null.
	/// </summary>
	public AllianceInfo Alliance
	{
		get { return _parentViewModel.ViewedAlliance; }
	}

	/// <summary>
	/// Average stars per member, floored: 250 stars over 3 members gives 83. With zero members the
	/// raw star total is shown.
	/// </summary>
	public string TotalLevel
	{
		get
		{
			long level = 0;
			if (Alliance != null)
			{
				level = Alliance.Stars;
				if (Alliance.MemberCount > 0)
				{
					level = (long)Math.Floor((double)(level / Alliance.MemberCount));
				}
			}
			return WellezoConvert.ToStringInvariant(level);
		}
	}

	public string TotalGuests
	{
		get
		{
			long guests = 0;
			if (Alliance != null)
			{
				guests = Alliance.KnightsDonated;
			}
			return WellezoConvert.ToStringInvariant(guests);
		}
	}

	public bool IsPlayerAlliance
	{
		get
		{
			// Matches by Id, so it holds even when the two references are different objects.
			return (Alliance != null && AllianceManager.CurrentAlliance != null && AllianceManager.CurrentAlliance.Id == Alliance.Id);
		}
	}

	public bool CanPlayerJoin
	{
		get
		{
			// True whenever the player has no club, regardless of which club is viewed or its
			// level requirement.
			return (AllianceManager.CurrentAlliance == null);
		}
	}

	public bool IsPlayerLeader
	{
		get
		{
			return (IsPlayerAlliance && Alliance.LocalPlayerIsLeader);
		}
	}

	public bool IsPlayerModerator
	{
		get
		{
			return (IsPlayerAlliance && Alliance.LocalPlayerIsModerator);
		}
	}

	public string ClubName
	{
		get
		{
			if (Alliance == null)
			{
				return kUnknownAllianceInfo;
			}

			return Alliance.Name;
		}
	}

	public string ClubMotto
	{
		get
		{
			string motto = string.Empty;
			if (Alliance != null && !string.IsNullOrEmpty(Alliance.Description))
			{
				motto = Alliance.Description.Trim();
			}

			return motto;
		}
	}

	public bool IsPrivate
	{
		get
		{
			// An unknown club is treated as closed.
			if (Alliance == null)
			{
				return true;
			}

			return (Alliance.InviteStatus == Legacy.Wellezo.Dravalin.GuildsModelV2.GuildInviteStatus.CLOSED);
		}
	}

	public string ClubIcon
	{
		get
		{
			// Default banner used when the club has none.
			string sClubIcon = "alliancesFlag_01_maxi";
			if (Alliance != null && !string.IsNullOrEmpty(Alliance.BannerIcon))
			{
				sClubIcon = Alliance.BannerIcon;
			}

			return sClubIcon;
		}
	}

	public string NumMembers
	{
		get
		{
			if (Alliance == null)
			{
				return kUnknownAllianceInfo;
			}

			return WellezoConvert.ToStringInvariant(Alliance.MemberCount);
		}
	}

	public string MaxMembers
	{
		get
		{
			return WellezoConvert.ToStringInvariant(AllianceManager.MaximumMembersPerAlliance);
		}
	}

	/// <summary>
	/// Maps the club's language code through the localization manager's table and wraps the result
	/// in parentheses, so a mapped value X shows as "(X)". An unmapped code, a missing manager or a
	/// missing club gives an empty string.
	/// </summary>
	public string Language
	{
		get
		{
			string locale = string.Empty;

			ZLocManager loc = ZLocManager.Instance;
			if (loc != null && Alliance != null && !string.IsNullOrEmpty(Alliance.Language))
			{
				if(ZLocManager._languageLocaleTranslation.ContainsKey(Alliance.Language)){
					locale = "(" + ZLocManager._languageLocaleTranslation[Alliance.Language] + ")";
				}
			}

			return locale;
		}
	}

	//new Cruise Stuff
	ProtoRealLeague _league = null;
	public bool CanShowCruiseLeague
	{
		get
		{
			// Needs both a looked-up league and a started cruise; the second is read live each
			// time, not stored.
			return _league != null && CruiseShipManager.Instance.HasStartedCruiseV2;
		}
	}

	public string CruiseLeagueIcon
	{
		get
		{
			return _league == null ? null : _league.leagueIcon;
		}
	}

	public string CruiseLeagueLevel
	{
		get
		{
			return _league == null ? string.Empty : _league.GetLeagueNumber("Cruiship_League");
		}
	}

	public bool IsCruiseDiamondLeague
	{
		get
		{
			return _league == null ? false : _league.leagueCategory == LeagueCategory.Diamond;
		}
	}

	/// <summary>
	/// Acts on the player's own club from AllianceManager. The tracking uses the viewed Alliance's
	/// id, and the refresh reloads the viewed Alliance's members. A moderator is promoted to leader
	/// and a plain member to moderator; anyone else gets no dialog. The role text names the rank
	/// after promotion.
	/// </summary>
	public void PromotePlayer(AllianceMemberInfo memberInfo)
	{
		AllianceInfo allianceBeingAffected = AllianceManager.CurrentAlliance;
		if (allianceBeingAffected == null)
		{
			return;
		}

		// Compute Data
		string playerId = memberInfo.Id;
		// FriendInfo must be set for the member, because it is dereferenced here without a check.
		string playerName = memberInfo.FriendInfo.FarmName;
		Dictionary<string, object> locReplacements = new Dictionary<string, object>();
		locReplacements["playerName"] = playerName;
		locReplacements["role"] = (memberInfo.IsModerator ? ZLoc.T2("Dialogs", "RichProfile_Guild_Leader") : ZLoc.T2("Dialogs", "RichProfile_Guild_Moderator"));

		if (memberInfo.IsModerator)
		{
			// Promote to Leader
			StatManager.Instance.TrackCount("game_actions", "beach_club", "manage_co-op", "promote_to_leader", Alliance.Id, playerId);
			CommonAsyncProcess("AllianceManager_Promote_Title", "AllianceManager_Leader_AddPrivilege", "AllianceMemberTile_PromotingMember",
			                   "AllianceAR_Success", "AllianceAR_Failure", locReplacements, delegate(Action<bool> callWhenDone)
			{
				allianceBeingAffected.PromoteMemberToLeader(playerId, delegate(Legacy.Wellezo.Dravalin.GuildsV2.CallbackArgs cba)
				{
					// The result goes to the dialog before the member refresh starts, so the
					// outcome shows without waiting for the new list. The list is reloaded whether
					// or not the promotion succeeded.
					callWhenDone(cba.Result == Legacy.Wellezo.Dravalin.GuildsV2.Result.Success);

					Alliance.RefreshMembers(delegate (Legacy.Wellezo.Dravalin.GuildsV2.CallbackArgs result)
					{
						if (this == null) { return; } // abort if destroyed (Rule 2)

						if (_parentViewModel.HandleFatalError(result))
						{
							return;
						}

						PopulatePlayerGrid(Alliance.Members);
					});
				});
			});
		}
		else if (memberInfo.IsMember)
		{
			// Promote to Moderator
			StatManager.Instance.TrackCount("game_actions", "beach_club", "manage_co-op", "promote_to_moderator", Alliance.Id, playerId);
			CommonAsyncProcess("AllianceManager_Promote_Title", "AllianceManager_Moderator_AddPrivilege", "AllianceMemberTile_PromotingMember",
			                   "AllianceAR_Success", "AllianceAR_Failure", locReplacements, delegate(Action<bool> callWhenDone)
			{
				allianceBeingAffected.PromoteMemberToModerator(playerId, delegate(Legacy.Wellezo.Dravalin.GuildsV2.CallbackArgs cba)
				{
					callWhenDone(cba.Result == Legacy.Wellezo.Dravalin.GuildsV2.Result.Success);

					Alliance.RefreshMembers(delegate (Legacy.Wellezo.Dravalin.GuildsV2.CallbackArgs result)
					{
						if (this == null) { return; } // abort if destroyed (Rule 2)

						if (_parentViewModel.HandleFatalError(result))
						{
							return;
						}

						PopulatePlayerGrid(Alliance.Members);
					});
				});
			});
		}
	}

	/// <summary>
	/// Mirrors PromotePlayer one step down: leader to moderator, moderator to member, and nothing
	/// for anyone else. The role text again names the rank the member ends up with.
	/// </summary>
	public void DemotePlayer(AllianceMemberInfo memberInfo)
	{
		AllianceInfo allianceBeingAffected = AllianceManager.CurrentAlliance;
		if (allianceBeingAffected == null)
		{
			return;
		}

		// Compute Data
		string playerId = memberInfo.Id;
		string playerName = memberInfo.FriendInfo.FarmName;
		Dictionary<string, object> locReplacements = new Dictionary<string, object>();
		locReplacements["playerName"] = playerName;
		locReplacements["role"] = (memberInfo.IsLeader ? ZLoc.T2("Dialogs", "RichProfile_Guild_Moderator") : ZLoc.T2("Dialogs", "RichProfile_Guild_Member"));

		if (memberInfo.IsLeader)
		{
			// Demote to Moderator
			StatManager.Instance.TrackCount("game_actions", "beach_club", "manage_co-op", "demote_to_moderator", Alliance.Id, playerId);
			CommonAsyncProcess("AllianceManager_Demote_Title", "AllianceManager_Leader_RemovePrivilege", "AllianceMemberTile_DemotingMember",
			                   "AllianceAR_Success", "AllianceAR_Failure", locReplacements, delegate(Action<bool> callWhenDone)
			{
				allianceBeingAffected.DemoteMemberToModerator(playerId, delegate(Legacy.Wellezo.Dravalin.GuildsV2.CallbackArgs cba)
				{
					callWhenDone(cba.Result == Legacy.Wellezo.Dravalin.GuildsV2.Result.Success);

					Alliance.RefreshMembers(delegate (Legacy.Wellezo.Dravalin.GuildsV2.CallbackArgs result)
					{
						if (this == null) { return; } // abort if destroyed (Rule 2)

						if (_parentViewModel.HandleFatalError(result))
						{
							return;
						}

						PopulatePlayerGrid(Alliance.Members);
					});
				});
			});
		}
		else if (memberInfo.IsModerator)
		{
			// Demote to Member
			StatManager.Instance.TrackCount("game_actions", "beach_club", "manage_co-op", "demote_to_member", Alliance.Id, playerId);
			CommonAsyncProcess("AllianceManager_Demote_Title", "AllianceManager_Moderator_RemovePrivilege", "AllianceMemberTile_DemotingMember",
			                   "AllianceAR_Success", "AllianceAR_Failure", locReplacements, delegate(Action<bool> callWhenDone)
			{
				allianceBeingAffected.DemoteMemberToMember(playerId, delegate(Legacy.Wellezo.Dravalin.GuildsV2.CallbackArgs cba)
				{
					callWhenDone(cba.Result == Legacy.Wellezo.Dravalin.GuildsV2.Result.Success);

					Alliance.RefreshMembers(delegate(Legacy.Wellezo.Dravalin.GuildsV2.CallbackArgs result)
					{
						if (this == null) { return; } // abort if destroyed (Rule 2)

						if (_parentViewModel.HandleFatalError(result))
						{
							return;
						}

						PopulatePlayerGrid(Alliance.Members);
					});
				});
			});
		}
	}

	/// <summary>
	/// Button labels passed to the dialog calls below.
	/// </summary>
	private const string lsYes = "Yes";
	private const string lsNo = "No";
	private const string lsOkay = "Okay";

	/// <summary>
	/// The kick count is recorded before the boost check, so refused attempts are counted too.
	/// After the server call the whole view reloads through RefreshContents, not just the members.
	/// If a load is still running, that call returns at its Loading guard.
	/// </summary>
	public void KickPlayer(AllianceMemberInfo memberInfo)
	{
		AllianceInfo allianceBeingAffected = AllianceManager.CurrentAlliance;
		if (allianceBeingAffected == null)
		{
			return;
		}

		// Compute Data
		string playerId = memberInfo.Id;
		string playerName = memberInfo.FriendInfo.FarmName;
		Dictionary<string, object> locReplacements = new Dictionary<string, object>();
		locReplacements["playerName"] = playerName;

		// Kick Player
		StatManager.Instance.TrackCount("game_actions", "beach_club", "manage_co-op", "kick", Alliance.Id, playerId);

		// Check if active booster boosting
		foreach (MarketV2EntityBoost boost in SocialBoostManager.Instance.GetActiveMarketBoosts())
		{
			// A member whose activated market boost is still active cannot be kicked. The error
			// dialog names them, and the method returns without asking for confirmation.
			if (boost.ActivatorId == playerId)
			{
				// Bring up error
				SVGenericMultifunctionDialog mfd = SVGenericMultifunctionDialog.OpenLocalized("SocialBoosts_KickMember_Error_Title", "SocialBoosts_KickMember_Error_Desc", lsOkay);
				mfd.DismissOnAnyButton = true;
				mfd.SetLocReplacements(new Dictionary<string, object>() { {"farmName", playerName } });
				return;
			}
		}

		CommonAsyncProcess("AllianceMemberTile_EjectMember", "AllianceManager_AreYouSure_Eject", "AllianceMemberTile_EjectingMember",
		                   "AllianceAR_Success", "AllianceAR_Failure", locReplacements, delegate(Action<bool> callWhenDone)
		{
			allianceBeingAffected.KickMember(playerId, playerName, delegate(Legacy.Wellezo.Dravalin.GuildsV2.CallbackArgs cba)
			{
				callWhenDone(cba.Result == Legacy.Wellezo.Dravalin.GuildsV2.Result.Success);

				RefreshContents();
			});
		});
	}

	/// <summary>
	/// Hides the member's messages in the viewed club's chat conversation. If the club or its
	/// conversation is missing, it returns without calling callback. Otherwise callback gets the
	/// same result as the dialog, right after the dialog is told the outcome.
	/// </summary>
	public void BlockPlayer(AllianceMemberInfo memberInfo, Action<bool> callback)
	{
		if (Alliance == null)
		{
			return;
		}

		SVConversationInfo conversation = SVConversationInfo.Get(Alliance.ChatConversationId);
		if (conversation == null)
		{
			return;
		}

		StatManager.Instance.TrackCount("game_actions", "beach_club", "manage_co-op", "block", Alliance.Id, memberInfo.Id);
		CommonAsyncProcess("AllianceAR_BlockPlayer", "AllianceAR_BlockPlayer_AreYouSure", "AllianceAR_BlockingPlayer",
		                   "AllianceAR_Success_BlockedPlayer", "AllianceAR_Failure", null, delegate(Action<bool> callWhenDone)
		{
			conversation.HideMessagesByTheSender(memberInfo.Id, delegate(bool res)
			{
				// Close parent dialog
				callWhenDone(res);
				if(callback != null)
				{
					callback(res);
				}
			});
		});
	}

	/// <summary>
	/// Same flow as BlockPlayer in reverse, except that no count is tracked and the generic success
	/// text is used.
	/// </summary>
	public void UnblockPlayer(AllianceMemberInfo memberInfo, Action<bool> callback)
	{
		if (Alliance == null)
		{
			return;
		}

		SVConversationInfo conversation = SVConversationInfo.Get(Alliance.ChatConversationId);
		if (conversation == null)
		{
			return;
		}

		CommonAsyncProcess("AllianceAR_UnblockPlayer", "AllianceAR_UnblockPlayer_AreYouSure", "AllianceAR_UnblockingPlayer",
		                   "AllianceAR_Success", "AllianceAR_Failure", null, delegate(Action<bool> callWhenDone)
		{
			conversation.UnhideMessagesByTheSender(memberInfo.Id, delegate(bool res)
			{
				// Close parent dialog
				callWhenDone(res);
				if(callback != null)
				{
					callback(res);
				}
			});
		});
	}

	/// <summary>
	/// Sends memberInfo.CruiseOptedIn to the server as it stands; this method does not flip the
	/// flag. For the local player it posts an opted-in or opted-out chat message to the member's
	/// guild. For anyone else it sends an invite carrying the player's current club, and friend is
	/// used only on that path.
	/// </summary>
	public void ToggleCruiseOptIn(AllianceMemberInfo memberInfo, bool isSelf, Friend friend)
	{
		// Tell server the opt-in state
		LambdaService.CruiseShip.OptInOut(memberInfo.Id, memberInfo.CruiseOptedIn, null);

		if (isSelf)
		{
			if (memberInfo.CruiseOptedIn)
			{
				AllianceManager.SendCustomMessageToChat(memberInfo.GuildId, new AllianceChatMessage("playerOptedIn"), null);
			}
			else
			{
				AllianceManager.SendCustomMessageToChat(memberInfo.GuildId, new AllianceChatMessage("playerOptedOut"), null);
			}
		}
		else
		{
			// Send invite now
			AllianceInfo cruiseAlly = AllianceManager.CurrentAlliance;
			CruiseOptInManager.SendInvite(friend, new CruiseOptInManager.Invite(cruiseAlly), null);
		} 
	}

	/// <summary>
	/// With a confirm key, opens a red-button dialog whose No closes it and whose Yes turns the
	/// same dialog into the waiting view. With a null confirm key it skips straight to waiting.
	/// yesAction receives a completion, which must be called with the request's success to move the
	/// dialog on.
	/// </summary>
	private void CommonAsyncProcess(string locTitle, string locBodyAreYouSure, string locBodyPleaseWait,
	                                string locBodySuccess, string locBodyFailure, Dictionary<string, object> locReplacements,
	                                Action<Action<bool>> yesAction)
	{
		SVGenericMultifunctionDialog mfd = null;
		if (locBodyAreYouSure != null)
		{
			mfd = SVGenericMultifunctionDialog.OpenLocalizedWithRedButton(locTitle, locBodyAreYouSure, true, lsNo, lsYes);
			if (locReplacements != null) mfd.SetLocReplacements(locReplacements);
			mfd.SetButtonCallbacks(delegate()
			                       {
				mfd.Close();
			}, delegate()
			                       {
				CommonAsyncProcess_ShowPleaseWait(mfd, locTitle, locBodyPleaseWait, locBodySuccess, locBodyFailure, yesAction);
			});
		}
		else
		{
			mfd = SVGenericMultifunctionDialog.OpenLocalized(locTitle, locBodyPleaseWait);
			if (locReplacements != null) mfd.SetLocReplacements(locReplacements);
			CommonAsyncProcess_ShowPleaseWait(mfd, locTitle, locBodyPleaseWait, locBodySuccess, locBodyFailure, yesAction);
		}

		// Index 0 is the "No" button in the confirm layout. This is set after the dialog is
		// opened on either path.
		mfd.HardwareBackButtonIndex = 0;
	}
	/// <summary>
	/// Switches the given dialog to waiting and runs yesAction. On completion it shows the success
	/// or failure key with an Okay button that closes the dialog, or closes the dialog at once when
	/// that key is null. Keys are swapped on the same dialog, and replacements are not set again
	/// here.
	/// </summary>
	private void CommonAsyncProcess_ShowPleaseWait(SVGenericMultifunctionDialog mfd, string locTitle,
	                                               string locBodyPleaseWait, string locBodySuccess, string locBodyFailure,
	                                               Action<Action<bool>> yesAction)
	{
		mfd.SetLocKeys(locTitle, locBodyPleaseWait);
		mfd.SwitchToWaiting();

		yesAction.Invoke(delegate(bool success)
		                 {
			// Skips the result display if the dialog reference is null by the time the request
			// completes.
			if (mfd == null)
			{
				return;
			}

			string locBodyResults = (success ? locBodySuccess : locBodyFailure);
			if (locBodyResults != null)
			{
				mfd.SetLocKeys(locTitle, locBodyResults, lsOkay);
				mfd.SetButtonCallbacks(delegate()
				                       {
					mfd.Close();
				});
				mfd.SwitchToReady();
			}
			else
			{
				mfd.Close();
			}
		});
	}
}
