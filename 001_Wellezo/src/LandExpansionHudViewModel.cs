/*
 * Drives the HUD widget for the land-expansion sale, reading every value from
 * LandExpansionManager. It re-raises its bound properties on each UI timer tick and on
 * quest-complete, FTUE-complete and widget-disabled events. Handlers are attached in Start and
 * detached in OnDestroy, so the two must stay paired. The timer handler also asks the manager to
 * set up the sale when it starts and once more when it ends. Clicking the widget stamps the
 * last-watched time, which hides the widget until repopDuration has passed.
 */
using System;
using UnityEngine;

public class LandExpansionHudViewModel : ViewModelBase {

	/// <summary>
	/// Added to the last-watched time in Resurface; if the sale was last watched at 1000, the
	/// widget can reappear once ServerTime reaches 29800.
	/// </summary>
	private long repopDuration = 28800L;

	private void Start() {
		if (!IsInitialized) {
			Initialize();
		}

		HUDWidgetPriorityHandler.HudWidgetDisabled += OnHudWidgetDisabled;
		SVEngineNotifications.QuestCompleteEvent += SVEngineNotifications_QuestCompleteEvent;
		SVEngineNotifications.FTUEComplete += SVEngineNotifications_FTUEComplete;

		SVGameNotifications.UITimerUpdate += OnUITimerUpdated;
	}
	/// <summary>
	/// Records that SetupExpansionSale already ran for an ended sale, so the inactive branch below
	/// runs once rather than on every tick; it is cleared when an active sale is set up again.
	/// </summary>
	private bool endedSale=false;
	public void OnUITimerUpdated() {
		NotifyPropertyChanged("isActive");
		NotifyPropertyChanged("timeLeft");
		NotifyPropertyChanged("discountPercentage");
		NotifyPropertyChanged("resurface");
		if (LandExpansionManager.Instance.LoadedExpansions == true) {
			if(LandExpansionManager.Instance.ExpansionSaleSetupComplete == false && LandExpansionManager.Instance.ExpansionSaleActive == true) {
				LandExpansionManager.Instance.SetupExpansionSale();
				endedSale=false;
			}
			if(LandExpansionManager.Instance.ExpansionSaleActive == false && endedSale ==false) {
				LandExpansionManager.Instance.SetupExpansionSale();
				endedSale=true;
			}
		}
	}
	private void SVEngineNotifications_QuestCompleteEvent(string questId) {
		NotifyPropertyChanged("isActive");
	}

	private void SVEngineNotifications_FTUEComplete(string id) {
		NotifyPropertyChanged("isActive");
	}
	protected override void OnDestroy() {
		HUDWidgetPriorityHandler.HudWidgetDisabled -= OnHudWidgetDisabled;
		SVEngineNotifications.QuestCompleteEvent -= SVEngineNotifications_QuestCompleteEvent;
		SVEngineNotifications.FTUEComplete -= SVEngineNotifications_FTUEComplete;
		
		SVGameNotifications.UITimerUpdate -= OnUITimerUpdated;
	}
	
	public void OnHudWidgetDisabled() {
		NotifyPropertyChanged("isActive");
	}
	
	public bool isActive {
		// Three conditions must all hold: the sale is running, repopDuration has elapsed since the
		// last watch, and the player is eligible. With no manager the widget stays hidden.
		get { return LandExpansionManager.Instance != null ? LandExpansionManager.Instance.ExpansionSaleActive && this.Resurface && LandExpansionManager.Instance.isEligibleForSale : false; }	
	}
	
	public long timeLeft {
		get { return LandExpansionManager.Instance != null ? LandExpansionManager.Instance.TimeLeft : 0; }
	}
	
	public int discountPercentage {
		get { return LandExpansionManager.Instance != null ? LandExpansionManager.Instance.SaleDiscountPercentage : 0; }
	}
	
	public bool Resurface {
		get { return LandExpansionManager.Instance != null ? (NetStatus.ServerTime >= LandExpansionManager.Instance.GetlastTimeExpansionsalewatch() + repopDuration ? true : false) : false; }
	}
	
	public void onClick() {
		StatManager.Instance.TrackCount("hud_clicks", "exp_sale_hud", null, null, "exp_sale", null);
		try {
			if(LandExpansionManager.Instance.IsEligibleForRewards ==true) {
				SVUIManager.Instance.OpenDialogByName("MOTDCard-LandExpansionsSale");
			}else {
				SVUIManager.Instance.OpenDialogByName("MOTDCard-LandExpansionsSale2");	
			}
			StatManager.Instance.TrackCount("game_actions", "exp_sale_motd", LandExpansionManager.Instance.TotalPurchasedOnSale.ToString(), "view_dialog", "exp_sale", null);
		}catch (Exception E) {
			SVDebugLog.SplunkLog("Sale MOTD DIdnot open" + E.Message, string.Empty, string.Empty,false);
		}
		// Runs even when opening the dialog threw, so Resurface turns false and the widget hides
		// until repopDuration has elapsed again.
		LandExpansionManager.Instance.SetlastTimeExpansionsalewatch(NetStatus.ServerTime);
	}
}
