/*
 * A view model that exposes cruise-ship state as bindable properties for the gameboard ship object
 * and its dock. Initialize subscribes ShowCruiseShip to DAO, alliance, state-machine and
 * intro-animation events. Each refresh raises change notifications so bindings re-read the derived
 * properties, and registers this game object with the manager again. OnDestroy removes the same
 * handlers. Most properties compare the manager's current state name with state type names, and
 * they return false when no manager instance exists. Reading DialogToOpen can itself open a dialog
 * or toaster, and returns a dialog name or an empty string.
 */
using UnityEngine;
using Wellezo.Dravalin.LitJson;
using Wellezo.Core.Util;

using FeatureFramework;

public class CruiseShipGameboardViewModel : CruiseShipViewModelBase
{
	
	public CruiseShipGameboardViewModel (){}
	
	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);

		// These events are static, so each subscription here is matched by an unsubscription in
		// OnDestroy; without that, a destroyed instance would keep receiving calls.
		CruiseShipDAO.DAOInitialized += ShowCruiseShip;
		CruiseShipDAO.DAOUpdate += ShowCruiseShip;
		AllianceManager.CurrentAllianceChanged += ShowCruiseShip;
		CruiseShipManager.OnCruiseShipStateMachineTransition += Transition;
		CruiseShipManager.OnCruiseShipStateMachineSessionStart += Transition;
		CruiseShipIntroState.OnAnimationStarted += CruiseShipIntroState_OnAnimationStarted;
		CruiseShipManager.DebugUpdateTheme += CruiseShipManager_DebugUpdateTheme;
		// Refreshes once at once so bindings reflect the current state without waiting for the
		// first event.
		ShowCruiseShip();
		if (parent != null)
		{
			CruiseShipManager.Log(parent.GetType().ToString());
		}

	}

	public void Awake()
	{
		// With a null parent the log below is skipped, and base.Initialize receives a null models
		// array.
		Initialize (null, null);
	}
	
	protected override void OnDestroy() {
		// Must mirror the subscriptions in Initialize handler for handler.
		AllianceManager.CurrentAllianceChanged -= ShowCruiseShip;
		CruiseShipDAO.DAOInitialized -= ShowCruiseShip;
		CruiseShipDAO.DAOUpdate -= ShowCruiseShip;
		CruiseShipManager.OnCruiseShipStateMachineTransition -= Transition;
		CruiseShipManager.OnCruiseShipStateMachineSessionStart -= Transition;
		CruiseShipIntroState.OnAnimationStarted -= CruiseShipIntroState_OnAnimationStarted;
		CruiseShipManager.DebugUpdateTheme -= CruiseShipManager_DebugUpdateTheme;
		base.OnDestroy();
	}
	
	/// <summary>
	/// Both arguments are ignored; any transition or session start refreshes every binding.
	/// </summary>
	public void Transition(CruiseShipContext c, StateMachineStateBase s)
	{
		ShowCruiseShip();
	}

	public void ShowCruiseShip()
	{
			// These strings must match the bound property names exactly, or the binding layer
			// won't re-read them.
			NotifyPropertyChanged ("IsCruiseActive");
			NotifyPropertyChanged ("ShouldShowShipObject");
			NotifyPropertyChanged ("ShouldEnableDockCollider");
			NotifyPropertyChanged ("GetManagerState");
			NotifyPropertyChanged ("ShipVisual");
			NotifyPropertyChanged ("InCooldown");
			CruiseShipManager.Instance.RegisterShipObject(gameObject);
	}

	void CruiseShipIntroState_OnAnimationStarted ()
	{
		ShowCruiseShip();
	}

	/// <summary>
	/// Only the visual paths depend on the theme, so only they are refreshed.
	/// </summary>
	void CruiseShipManager_DebugUpdateTheme ()
	{
		NotifyPropertyChanged ("ShipVisual");
		NotifyPropertyChanged ("DockDressingVisual");
	}

	public bool ShouldShowShipObject  //Property
	{
		get {
			if(CruiseShipManager.Instance == null)
			{
				return false;
			}

			// Visible when the cruise is active in any state except intro, or in intro once its
			// animation has started. For example, intro with AnimationStarted false hides the ship
			// even when IsCruiseActive is true.
			return (IsCruiseActive && CruiseShipManager.Instance.GetStateName() != typeof(CruiseShipIntroState).Name)||
				(CruiseShipManager.Instance.GetState() is CruiseShipIntroState && (CruiseShipManager.Instance.GetState() as CruiseShipIntroState).AnimationStarted);
		}
	}


	public bool InCooldown  //Property
	{
		get {
			
			if(CruiseShipManager.Instance == null)
			{
				return false;
			}

			return CruiseShipManager.Instance.GetStateName() == typeof(CruiseShipCooldownState).Name;
		}
	}

	public bool CanShowDialog  //Property
	{
		get {
			if(CruiseShipManager.Instance == null)
			{
				return false;
			}

			return CruiseShipManager.Instance.GetStateName() == typeof(CruiseShipCooldownState).Name
				|| CruiseShipManager.Instance.GetStateName() == typeof(CruiseShipRewardsState).Name;
		}
	}

	public bool ShouldEnableDockCollider  //Property
	{
		get {
			
			if(CruiseShipManager.Instance == null)
			{
				return false;
			}

			// On in cooldown, intro, not-started and rewards states; in any other state, such as
			// active, the dock can't be tapped.
			return (CruiseShipManager.Instance.GetStateName() == typeof(CruiseShipCooldownState).Name
			|| CruiseShipManager.Instance.GetStateName() == typeof(CruiseShipIntroState).Name
			|| CruiseShipManager.Instance.GetStateName() == typeof(CruiseShipNotStartedState).Name
			|| CruiseShipManager.Instance.GetStateName() == typeof(CruiseShipRewardsState).Name);
		}
	}

	public bool OpenDialog  //Property
	{
		get {
			
			if(CruiseShipManager.Instance == null)
			{
				return false;
			}

			return CruiseShipManager.Instance.GetStateName() == typeof(CruiseShipIntroFTUEState).Name
				|| CruiseShipManager.Instance.GetStateName() == typeof(CruiseShipActiveState).Name;
		}
	}

	public string ShipVisual  //Property
	{
		get
		{
			if(cpf == null || cpf.CurrentCruise == null || cpf.CurrentCruise.Data == null)
			{
				return string.Empty;
			}

			return cpf.CurrentCruise.ThemeData.shipVisualPath;
		}
	}


	public string DockDressingVisual  //Property
	{
		get
		{
			if(cpf == null || cpf.CurrentCruise == null || cpf.CurrentCruise.Data == null)
			{
				return string.Empty;
			}

			return cpf.CurrentCruise.ThemeData.dockDressingVisualPath;
		}
	}

	public bool IsOnline {
		get {
			// The intro FTUE state counts as online, so a failed connectivity check doesn't block
			// the intro dialog.
			bool isOnline = SocialManager.FastConnectivityCheck() || IsIntroFtueState;
			return isOnline;
		}
	}

	public string DialogToOpen  //Property
	{
		get {
			if(PlayerPurchaseTracker.IsMarkedAsCheater())
			{
				return string.Empty;
			}
			
			if(cpf == null)
			{
				return string.Empty;
			}
			// Rewards state: logs a view stat, using "current cruise is null" as the id when there
			// is no cruise, opens a waiting dialog, and returns empty so no further dialog opens.
			if (CruiseShipManager.Instance.GetState() is CruiseShipRewardsState)
			{
				if(cpf.CurrentCruise == null)
				{
					StatManager.Instance.TrackCount("hud_clicks","cruise_reward_check","reward_wating_ui","view", "current cruise is null", AllianceManager.CurrentAlliance.Id, 1);
				}else{
					StatManager.Instance.TrackCount("hud_clicks","cruise_reward_check","reward_wating_ui","view", cpf.CurrentCruise.Id, AllianceManager.CurrentAlliance.Id, 1);
				}
				SVGenericMultifunctionDialog dialog = SVGenericMultifunctionDialog.OpenLocalized("CruiseShip_Ending_Title", "CruiseShip_Reward_Waiting_Desc", "Okay");
				dialog.DismissOnAnyButton = true;
				dialog.DismissOnFocusOutside = true;
				return string.Empty;
			}
			else if (CruiseShipManager.Instance.MyCruiseShipDAO.CurrentCruise != null && cpf.CurrentCruise == null && !CruiseShipManager.Instance.CanParticipateInCruise(CruiseShipManager.Instance.MyCruiseShipDAO.CurrentCruise))
			{
				// Reached when the player's DAO holds a cruise but cpf has none and the manager
				// refuses participation.
				SVGenericMultifunctionDialog dialog = SVGenericMultifunctionDialog.OpenLocalized("CruiseShip_JoinedTooLate_Title", "CruiseShip_JoinedTooLate_Desc", "Okay");
				dialog.DismissOnAnyButton = true;
				dialog.DismissOnFocusOutside = true;
				return string.Empty;
			}
			else if(!IsOnline)
			{
				ToasterHelper.ShowMDSToaster(5f, null); //no connection toaster
				return string.Empty;
			}
			else if(CruiseShipManager.IsServiceOff())
			{
				ToasterHelper.ShowMDSToaster(5f, "CruiseShip_ServerMaintenance_Message"); //service off toaster
				return "";
			}
			else if (CruiseShipManager.Instance.GetState() is CruiseShipCooldownState)
			{
				// Cooldown returns a fixed dialog name before the cruise-data check, so it opens
				// even without current cruise data.
				return "CruiseShipMain";
			} 
			
			if(cpf.CurrentCruise == null || cpf.CurrentCruise.Data == null)
			{
				return string.Empty;
			}
			
			//If we are in FTUE state, we show the main intro dialog
			if(IsIntroFtueState && !IsIntroFtueInProgress)
			{
				// Before the intro FTUE is in progress the intro MOTD prefab is preferred; if its
				// lookup returns null, this falls through to the main dialog.
				ProtoMotd introMotd = SVProtoDatabase.GetDataByTypeAndId<ProtoMotd>(cpf.CurrentCruise.Data.introMotd);
				if(introMotd != null)
				{
					return introMotd.prefab;
				}
			}

			return cpf.CurrentCruise.Data.mainDialog;
		}
	}

	public void NotifyStartIntro()
	{
		CruiseShipIntroState.RaiseHUDBUttonClicked();
	}

	public void OpenLockedDialog()
	{
		if(!CruiseShipManager.IsFeatureEnabled())
		{
			GenericLockedPanel.IconType iconType = GenericLockedPanel.IconType.CruiseShip;
			// Players in an alliance at or above the unlock level get the holdout icon instead of
			// the default one.
			if (AllianceManager.CurrentAlliance != null && SVLevelManager.Instance.Level >= CruiseShipManager.UnlockLevel) {
				iconType = GenericLockedPanel.IconType.CruiseShipHoldout;
			}
			
			GenericLockedPanel.SpawnGenericLockedDialog (CruiseShipManager.UnlockLevel, "CruiseShip_LockedPanel_Title", "CruiseShip_LockedPanel_Description", null, iconType, false, false, string.Empty, -1L, false);
		}
		
	}

}
