using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using Wellezo.Core.Util;
using Legacy.Wellezo.Dravalin.ZLocalization;
using Legacy.Wellezo.Dravalin.GuildsV2;
using Legacy.Wellezo.Dravalin.GuildsModelV2;
using Result = Legacy.Wellezo.Dravalin.GuildsV2.Result;

public class BeachClubDialog : ViewModelBase
{
	[Serializable]
	protected class ViewStateContentsTuple
	{
		public ViewState	state;
		public GameObject	target;
		public ViewModelBase prefabToSpawn;
	}
	
	[SerializeField]
	protected ViewStateContentsTuple[]	viewStateTargets;
	public AllianceInfo Alliance { get; private set; }
	public AllianceInfo ViewedAlliance { get; private set; }
	
	[SerializeField]
	protected ToggleTab initialInAllianceTab;
	
	[SerializeField]
	protected ToggleTab initialNotInAllianceTab;

	[SerializeField]
	protected GameObject[] tabGroups;
	
	protected ViewState _currentState;
	protected ViewState _previousState;
			
	public enum ViewState
	{
		Join,
		Create,
		FeaturedClubs,
		MyClub,
		Loading,
		Error,
		None,
	}
	
	private const int kSecondsBetweenFullMemberRefreshes = 60;
	private DateTime nextMemberRequesterRefresh;
	
	private const double kSecondsToAutoSetInitialPanel = 2.0;
	
	private ViewState initialSateToView;
	public Action CallbackAfterInitialRefresh;
	
	private bool _receivedNetworkError = false;
	
	private bool _closeOnGoBack = false;
	
	// For EGO FTUE
	private bool _hasSeenEGOFTUE = true;
	
	private const string lsOK = "AllianceCommon_OK";
	private const string lsReqSent = "AllianceJoin_RequestSent";
	private const string lsJoined = "AllianceJoin_Success";
	private const string lsYes = "Yes";
	private const string lsNo = "No";
	
	private const string lsLeaveTitle = "AllianceInfoPanel_LeaveTitle";
	private const string lsLeaveConfirm = "AllianceInfoPanel_LeaveConfirm";
	private const string lsLeaveConfirm_Cruise = "AllianceInfoPanel_LeaveConfirm_SocialBoosts_CruiseShip";
	private const string lsLeavingBody = "AllianceInfoPanel_LeavingBody";
	
	private const string lsPromoteTitle = "AllianceMemberTile_PromoteMember";
	private const string lsEjectTitle = "AllianceMemberTile_DemoteMember";
	private const string lsAreYouSure_Promote = "AllianceManager_AreYouSure_Promote";
	private const string lsAreYouSure_Eject = "AllianceManager_AreYouSure_Eject";

	private const string lsPopupTitle = "AllianceCreateTab_PopupTitle";
	private const string lsNotEnoughMoney = "AllianceCreateTab_NotEnoughMoney_Generic";
	private const string lsNoName = "AllianceCreateTab_NoName";
	private const string lsMustSelectBanner = "AllianceCreateTab_MustSelectBanner";
	private const string lsMustLeaveFirst = "AllianceCreateTab_MustLeaveFirst";
	
	private const string lsEditTitle = "AllianceManager_EditTitle";
	private const string lsEditSuccess = "AllianceManager_EditSuccess";
	
	private const string lsToasterLeft = "AllianceManager_Toaster_Left";
	
	void Awake()
	{
		AllianceManager.RequestAccepted += AllianceManager_RequestAccepted;
		AllianceManager.PromotedToLeader += AllianceManager_Promoted;
		AllianceManager.DemotedToMember += AllianceManager_Demoted;
		AllianceManager.KickedFromAlliance += AllianceManager_KickedFromAlliance;
		
		NetStatus.ConnectionEvent += NetStatus_ConnectionEvent;
		
		_currentState = ViewState.None;
		_previousState = ViewState.None;
	}
	
	public ViewState GetPreviousState()
	{
		return _previousState;
	}
	
	public bool IsLeader
	{
		get
		{
			return Alliance != null && Alliance.LocalPlayerIsLeader;
		}
	}
	
	// Use this for initialization
	void Start()
	{
		// Close the Heads-Up-Display
		GameProtoActions.ToggleHUD(false);

		// Only hide Join Club if they haven't seen FTUE
		if (!_hasSeenEGOFTUE || !AllianceManager.IsAllianceOptIntroNotActive())
		{
			InventoryHelper.SetFlag("SeenAllianceIntroOpt", 1);
			AllianceManager.showFTUEAlliance = true;
			_hasSeenEGOFTUE = false;
			
			this.SetState(ViewState.Join);
		}
	}
	
	public void InitializeWithView(ViewModelBase parent, ViewState InitialSateToView, params object[] models)
	{
		this.initialSateToView = InitialSateToView;
		this.Initialize(parent, models);
	}
	
	public override void Initialize (ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		
		// Only hide Join Club if they haven't seen FTUE
		if (!_hasSeenEGOFTUE || !AllianceManager.IsAllianceOptIntroNotActive())
		{
			AllianceManager.showFTUEAlliance = true;
			_hasSeenEGOFTUE = false;
			
			InventoryHelper.SetFlag("SeenAllianceIntroOpt", 1);
			this.SetState(ViewState.Join);
		}
		else
		{
			this.SetState(ViewState.Loading);
		}
		
		AllianceInfo initialAllianceToView = null;
		
		if (models != null && models.Length > 0 && models[0] is AllianceInfo)
		{
			initialAllianceToView = models[0] as AllianceInfo;
		}
		
		AllianceManager.Refresh(delegate (CallbackArgs result) 
		{
			if (HandleFatalError(result))
			{
				return;
			}
			
			// Dialog can get destroyed before executing this callback if we don't have a live connection
			if (this == null)
			{
				return;
			}
			
			if (initialAllianceToView != null)
			{
				this.Refresh(initialAllianceToView);
				
				_closeOnGoBack = true;
			}
			else
			{	
				this.Refresh(true);
			}
			
			if (CallbackAfterInitialRefresh != null)
			{
				CallbackAfterInitialRefresh();
				CallbackAfterInitialRefresh = null;
			}
		});
	}
	
	private void SetState(ViewState state, bool refreshContents = true)
	{
		if (_currentState == state && !refreshContents)
		{
			return;
		}
		
		for (int i = 0; i < viewStateTargets.Length; i++)
		{
			ViewStateContentsTuple tuple = viewStateTargets[i];
			if (tuple.state == state && tuple.target != null)
			{
				if (tuple.prefabToSpawn != null)
				{
					GameObject spawnedPrefab = NGUITools.AddChild(tuple.target, tuple.prefabToSpawn.gameObject);
					
					ViewModelBase newViewModelBase = spawnedPrefab.GetComponent<ViewModelBase>();
					
					if (newViewModelBase != null)
					{
						newViewModelBase.Initialize(this, null);
					}
					
					tuple.prefabToSpawn = null;
					tuple.target = spawnedPrefab;	// so we don't spawn it again
					
					SVDialog dialog = GetComponent<SVDialog>();
					
					if (dialog != null)
					{
						UIPanel panel = GetComponent<UIPanel>();
						if (panel != null)
						{
							dialog.AdjustAddedWidgetPanelDepthsByOffset(spawnedPrefab, panel.depth, true);
						}
						else
						{
							dialog.AdjustAddedWidgetPanelDepthsToFront(spawnedPrefab);
						}
					}
				}
				else if (refreshContents)
				{
					BeachClubBaseContents contents = tuple.target.GetComponent<BeachClubBaseContents>();
					
					if (contents != null)
					{
						contents.RefreshContents();
					}
				}
				
				break;
			}
		}
		
		if (state != _currentState)
		{
			_previousState = _currentState;
			_currentState = state;
			_closeOnGoBack = false;
		}
		
		NotifyAllPropertiesChanged();
	}
	
	public void CloseDialog()
	{
		//Close the dialog
		SVUIManager.Instance.CloseDialog(gameObject);
	}
	
	public void GotoClubChat()
	{
		AllianceManager.GotoClubChat();
		CloseDialog();
	}
	
	void Update()
	{
		if (!SocialManager.FastConnectivityCheck() && _hasSeenEGOFTUE)
		{
			ToasterHelper.ShowMDSToaster(5.0f);
			CloseDialog();
			return;
		}
		
		if (BlockUpdateMethod)
		{
			return;
		}

		// Fix for offline state
		if (AllianceManager.CurrentAlliance != Alliance)
		{
			Refresh(true);
		}
		
		if (SVDateTime.Now >= nextMemberRequesterRefresh)
		{
			nextMemberRequesterRefresh = SVDateTime.Now.AddSeconds(kSecondsBetweenFullMemberRefreshes);
			
			if (Alliance != null)
			{
				Alliance.RefreshMembers(delegate (CallbackArgs result)
				{
					if (this == null)
					{
						return;
					}
					
					if (HandleFatalError(result))
					{
						return;
					}
					
					Refresh(false);
				});
			}
		}
	}
	
	private void Refresh(bool switchToInitialTab)
	{
		RefreshPlayerAlliance();
		
		if (switchToInitialTab)
		{
#if !MARKETING_BUILD_VERSION
			if (AllianceManager.InAlliance)
			{
				SwitchToMyClubContents();
				
				if (initialInAllianceTab)
				{
					initialInAllianceTab.Select();
				}
			}
			else
			{
				if(this.initialSateToView == ViewState.Join)
				{
					this.SetState(this.initialSateToView, true);
					
					if (initialNotInAllianceTab)
					{
						initialNotInAllianceTab.Select();
					}
				}
				else
				{
					foreach(GameObject tabGroup in this.tabGroups)
					{
						ToggleTab[] allTabs = tabGroup.GetComponentsInChildren<ToggleTab>();
						bool switchedToContents = false;
						
						foreach(ToggleTab tab in allTabs)
						{
							UIFunctionBinder[] funcBinders = tab.GetComponentsInChildren<UIFunctionBinder>();
							
							foreach(UIFunctionBinder funcBinder in funcBinders)
							{
								if(funcBinder.bindFunctions[0] == "SwitchToFeaturedContents" && this.initialSateToView == ViewState.FeaturedClubs)
								{
									tab.Select();
									this.SwitchToFeaturedContents();
									switchedToContents = true;
									break;
								}
								else if(funcBinder.bindFunctions[0] == "SwitchToCreateContents" && this.initialSateToView == ViewState.Create)
								{
									tab.Select();
									this.SwitchToCreateContents();
									switchedToContents = true;
									break;
								}
								else if(funcBinder.bindFunctions[0] == "SwitchToMyClubContents" && this.initialSateToView == ViewState.MyClub)
								{
									tab.Select();
									this.SwitchToMyClubContents();
									switchedToContents = true;
									break;
								}
							}
						}
						if(!switchedToContents)
						{
							this.SwitchToJoinContents();
						}
					}
				}
				
				this.initialSateToView = ViewState.Join;
			}
#endif
		}
	}
	
	private void Refresh(AllianceInfo alliance)
	{
		RefreshPlayerAlliance();
		
		ViewClubInfo(alliance);
	}
	
	private void RefreshPlayerAlliance()
	{
		Alliance = AllianceManager.CurrentAlliance;
		
		// set the initial timer
		nextMemberRequesterRefresh = SVDateTime.Now.AddSeconds(kSecondsBetweenFullMemberRefreshes);
		
		// Request all invites, not just new invites!
		if (Alliance != null)
		{
			Alliance.RefreshRequesters (delegate (CallbackArgs result) {
				if (this == null)
				{
					return;
				}
				if (HandleFatalError(result))
				{
					return;
				}
				if (result.Result == Result.Success) {
					AllianceInviteManager.FilterOutDisbandedInvites(null);
					if ((AllianceManager.CurrentAlliance.Requesters != null) && 
					    (AllianceManager.CurrentAlliance.Requesters.Count > 0))
					{
						SocialCenterCacheManager.Instance.CheckUpdateInboxList();
					}
				}
			}, false);
		}
	}
	
	public void SwitchToJoinContents()
	{
		SetState(ViewState.Join);
	}
	
	public void SwitchToCreateContents()
	{
		StatManager.Instance.TrackCount("game_actions", "beach_club", "create_co-op", "view", 1);
		SetState(ViewState.Create);
	}
	
	public void SwitchToFeaturedContents()
	{
		StatManager.Instance.TrackCount("game_actions", "beach_club", "featured_co-op", "view", 1);
		SetState(ViewState.FeaturedClubs);
	}
	
	public void SwitchToMyClubContents()
	{
		ViewedAlliance = Alliance;

		SetState(ViewState.MyClub);
	}
	
	public void OnBackButtonClicked()
	{
		if (_closeOnGoBack)
		{
			this.CloseDialog();
		}
		else if (_previousState != ViewState.None && _previousState != ViewState.Loading && _previousState != ViewState.Error)
		{
			SetState(_previousState, false);
		}
		else if (_previousState == ViewState.Loading)
		{
			SetState(ViewState.Join, false);
		}
	}
	
	public void ViewClubInfo(AllianceInfo alliance)
	{
		if (alliance != null)
		{
			ViewedAlliance = alliance;
			SetState(ViewState.MyClub);
		}
	}
	
	public void ManagerRefresh(AllianceResultCallback callback)
	{
		AllianceManager.Refresh(callback);
	}
	
	private void RefreshMemberList()
	{
		Alliance.RefreshMembers(delegate (CallbackArgs result)
		{
			if (this == null)
			{
				return;
			}
			
			if (HandleFatalError(result))
			{
				return;
			}
			
			NotifyAllPropertiesChanged();
		});
	}
	
	private void AllianceManager_RequestAccepted()
	{
		AllianceManager.Refresh(delegate (CallbackArgs result)
		{
			if (HandleFatalError(result))
			{
				return;
			}
			
			Refresh(true);
		});
	}
	
	private void AllianceManager_Promoted(CallbackArgs result)
	{
		if (HandleFatalError(result))
		{
			return;
		}
		
		Refresh(false);
	}
	
	private void AllianceManager_Demoted(CallbackArgs result)
	{
		if (HandleFatalError(result))
		{
			return;
		}
		
		Refresh(false);
	}
	
	private void AllianceManager_KickedFromAlliance()
	{	
		AllianceManager.Refresh(delegate (CallbackArgs result)
		{
			if (HandleFatalError(result))
			{
				return;
			}
			
			Refresh(true);
		});
	}
	
	public void JoinAlliance(AllianceInfo allianceInfo, AllianceResultCallback callback)
	{
		// Make sure it doesn't get called multiple times
		if (_currentState == ViewState.Loading)
		{
			return;
		}
		
		SetState(ViewState.Loading);
		
		AllianceManager.JoinAlliance(allianceInfo, delegate (CallbackArgs<GuildMembersDataModel> result) {
			if (this == null || result.Result == Result.NetworkFail)	// Dialog is gone. Don't attempt anything else dialog related or crash.
			{
				return;
			}
			
			switch (result.ResponseCodeAsEnum)
			{
				case ResultCode.REQUEST_JOIN_CLOSED_GUILD_SUCCEEDED:
					ViewClubInfo(allianceInfo);
					if (callback != null) {callback(result);}
					break;
				case ResultCode.REQUEST_JOIN_OPEN_GUILD_SUCCEEDED:
				case ResultCode.REQUEST_JOIN_INVITE_ACCEPTED:
				case ResultCode.SUCCESS:
					// refresh the current alliances so it updates with the join
					ManagerRefresh(delegate (CallbackArgs res)
					{
						if (CommunityDialog.Instance != null) {
							CommunityDialog.Instance.Close();
						}
						SVUIManager.Instance.CloseDialogsByType<RichProfileDialog>();
						SVUIManager.Instance.StartCoroutine(AllianceManager.DelayedGotoChat());
					});
  
					if (callback != null) {callback(result);}
					break;

				default:
					if (callback != null) {callback(result);}
					ViewClubInfo(allianceInfo);
					break;
			}
		});
	}

	public void LeaveAlliance()
	{		
		SVGenericMultifunctionDialog dialog = SVGenericMultifunctionDialog.OpenLocalizedWithRedButton(lsLeaveTitle, CruiseShipManager.IsFeatureEnabled() ? lsLeaveConfirm_Cruise : lsLeaveConfirm, true, lsNo, lsYes);
		dialog.SetButtonCallbacks(
			delegate
			{	// Cancel
				if (dialog != null)
				{
					dialog.Close();
				}
			},
			delegate
			{	// Leave
				if (_currentState == ViewState.Loading)
				{
					return;
				}
				
				SetState(ViewState.Loading);
				
				dialog.SetLocKeys(lsLeaveTitle, lsLeavingBody);
				dialog.SwitchToWaiting();
				
				Alliance.Leave(delegate (CallbackArgs result) {
					if (dialog != null)
					{
						dialog.Close();
					}
					
					if (HandleFatalError(result))
					{
						return;
					}
					
					if (result.Result == Result.Success)
					{	
						//remove us from any cached cancel club requests
						SocialHelpManager.Instance.CancelClubRequestIfLeaveClub(WellezoConvert.ToStringInvariant(SVGameManager.PlayerID));

						CloseDialog();
						
						ToasterHelper.ShowInfoToaster(ZLoc.T2("Dialogs", lsToasterLeft, new object[] { "allianceName", Alliance.Name }));
					}
					else
					{
						AllianceManager.ShowErrorResultDialog(result.ResponseCodeAsEnum);
						SetState(ViewState.Error);
					}
				});
			});
	}
	
	public void CreateAlliance(string name, string description, string flagSprite, int minLevel, string locale, bool isPrivate)
	{
		// Make sure it doesn't get called multiple times
		if (_currentState == ViewState.Loading)
		{
			return;
		}
		
		if (Alliance != null)
		{	// Probably never going to hit this
			SVGenericDialog.OpenLocalized(lsPopupTitle, lsMustLeaveFirst, lsOK);
			return;
		}
		
		var funds = InventoryHelper.Currency;
		var requirements = AllianceManager.AllianceCreationRequirements;
		Dictionary<string, object> notEnoughMap = new Dictionary<string, object>();
		if (requirements.Count() > 0)
		{
			notEnoughMap["amount"] = requirements.First().Value;
			notEnoughMap["itemName"] =  ZLoc.TK("Item", requirements.First().Key + "_name", string.Empty);
		}

		if (String.IsNullOrEmpty(name))
		{
			SVGenericDialog.OpenLocalized(lsPopupTitle, lsNoName, lsOK);
			return;
		}
		if (flagSprite == "alliancesFlag_default")
		{
			SVGenericDialog.OpenLocalized(lsPopupTitle, lsMustSelectBanner, lsOK);
			return;
		}
		if (!InventoryHelper.CheckItems(requirements, funds))
		{
			SVGenericDialog.OpenLocalizedWithReplacements(lsPopupTitle, lsNotEnoughMoney, lsOK, notEnoughMap);
			return;
		}
				
		SetState(ViewState.Loading);
		
		AllianceInfo.Create(name, description, flagSprite, minLevel, locale, isPrivate, delegate (CallbackArgs<GuildCreateResponseDataModel> result)
		{
			if (this == null)
			{
				return;
			}
			
			if (HandleFatalError(result))
			{
				return;
			}
			
			if (result.Result == Result.Success)
			{
				var outflow = string.Empty;
				var amount = 0;
				foreach (var pair in requirements)
				{
					outflow += pair.Key;
					amount += pair.Value;
				}
				StatManager.Instance.TrackEconomy(-amount, outflow, "outflow", "beach_club", "creation", string.Empty, string.Empty);
				InventoryHelper.DeductRequirements(requirements, funds, "CreateAlliance", 0);
				// refresh the current alliances so it updates with the new creation
				ManagerRefresh(delegate (CallbackArgs res) 
				{
					if (HandleFatalError(res))
					{
						return;
					}
					
					AllianceCreationIntroDialog dlg = SVUIManager.Instance.OpenCustomDialog<AllianceCreationIntroDialog>();
					
					Refresh(true);
				});
			}
			else
			{	// Check for profanity
				
				if (result.ResponseMessage != null && result.ResponseMessage.Contains("profanity"))
				{
					AllianceManager.ShowErrorDialog("PROFANITY");
					SetState(_previousState);
				}
				else if (result.ResponseMessage != null && result.ResponseMessage.Contains("name cannot be null")) // maybe not the best id comparison method but the only one at this point
				{
					AllianceManager.ShowErrorResultDialog(result.ResponseCodeAsEnum);
					SetState(_previousState);
				}
				else
				{
					AllianceManager.ShowErrorResultDialog(result.ResponseCodeAsEnum);
					SetState(ViewState.Error);
				}
			}
		});
	}
	
	public void EditAllianceInfo(string description, string flagSprite, int minLevel, string locale, bool isPrivate)
	{	
		if (_currentState == ViewState.Loading)
		{
			return;
		}
		
		if (Alliance == null)
		{
			return;
		}
	
		SetState(ViewState.Loading);
		
		Alliance.EditDetails(description, flagSprite, minLevel, locale, !isPrivate, delegate (CallbackArgs result)
		{
			if (this == null || this.gameObject == null)
			{
				return;
			}
			
			if (HandleFatalError(result))
			{
				return;
			}
			
			if (result.Result == Result.Success)
			{
				SVGenericDialog.OpenLocalized(lsEditTitle, lsEditSuccess, lsOK);
				SetState(ViewState.MyClub);
			}
			else
			{	// Check for profanity
				
				if (result.ResponseMessage != null && result.ResponseMessage.Contains("profanity"))
				{
					AllianceManager.ShowErrorDialog("PROFANITY");
					SetState(_previousState);
				}
				else
				{
					AllianceManager.ShowErrorResultDialog(result.ResponseCodeAsEnum);
					SetState(ViewState.Error);
				}
			}
		});
	}
	
	public BeachClubDialog.ViewState CurrentView 
	{
		get { return _currentState; }
	}
	
	private bool BlockUpdateMethod
	{
		get
		{
			return _currentState == ViewState.Loading || _receivedNetworkError;
		}
	}
	
	public bool ShouldShowNetworkInfo 
	{
		get
		{
			return BlockUpdateMethod && _hasSeenEGOFTUE;
		}
	}
	
	public bool ShouldShowNetworkSpinner
	{
		get
		{
			return this.CurrentView == ViewState.Loading && _hasSeenEGOFTUE;
		}
	}
	
	public bool ShouldShowNetworkErrorLabel
	{
		get
		{
			return _receivedNetworkError && _hasSeenEGOFTUE;
		}
	}
	
	private void OnDialogClosing()
	{
		// Open the Heads-Up-Display
		GameProtoActions.ToggleHUD(true);
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();	
		
		AllianceManager.showFTUEAlliance = false;
		
		AllianceManager.RequestAccepted -= AllianceManager_RequestAccepted;
		AllianceManager.PromotedToLeader -= AllianceManager_Promoted;
		AllianceManager.DemotedToMember -= AllianceManager_Demoted;
		AllianceManager.KickedFromAlliance -= AllianceManager_KickedFromAlliance;
		
		NetStatus.ConnectionEvent -= NetStatus_ConnectionEvent;
	}
	
	private void NetStatus_ConnectionEvent (bool online)
	{
		if (!online)
		{
			CloseDialog();
		}
	}
	
	public bool IsInAlliance
	{
		get
		{
			return AllianceManager.InAlliance;
		}
	}
	
	public bool HandleFatalError(CallbackArgs result)
	{		
		if (result.Result == Result.NetworkFail)
		{
			_receivedNetworkError = true;
			
			if (this != null)
			{
				SetState(ViewState.Error);
				SVDebugLog.SplunkLog("GuildsV2.Result.NetworkFail - " + result.ResponseMessage);
			}
			
			return true;
		}
		
		return false;
	}
}
