/*
 * Runs a confirmation popup for the daily login bonus series. Start pushes a vignette state, adds
 * a full-screen collider, hides the HUD and cross-promo and records a view stat, and OnDestroy
 * undoes these. Wait closes the popup and reopens the series dialog. Collect closes it, collects
 * the series' final reward, then rolls that reward's loot table and grants each result.
 */
using System.Collections.Generic;


using UnityEngine;
public class DailyLoginBonus_Confirmation_ViewModel : ViewModelBase
{
    SVDialog _dialog;	
	public string daysLeftForFeatureEnd
	{
		get
		{
			// Divides by 86400, the seconds in a day, using integer division, so any remainder is
			// dropped: 172,799 gives "1".
			return (DailyLoginBonusManager.Instance.GetActiveSeries().TimeLeftToFeatureEnd() / 86400L).ToString();
		}	
	}

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
	}

	public void Awake()
	{
	    // Fetched in Awake because Start hands this dialog to AddFullScreenCollider.
	    _dialog = gameObject.GetComponent<SVDialog>();
		Initialize(null);
	}

	void Start()
	{
		Vignette.PushState(gameObject);
		SVUIManager.Instance.AddFullScreenCollider(_dialog);
		GameProtoActions.ToggleHUD(false, null);
		AdsPlatformManager.RaiseToggleXpromoVisibility(false);
		DailyLoginBonus_Series activeSeason = DailyLoginBonusManager.Instance.GetActiveSeries();					
		// The stat suffix uses the last rewarded day, or 0 when no series is active.
		int day = (activeSeason != null) ? activeSeason.lastRewardedDate : 0;			
		StatManager.Instance.TrackCount ("game_actions", "dialog", "dlb_confirmation_popup", "view", "Visit_" + day, 1);              
	}
		
	void OnDestroy()
	{
		// The HUD stays hidden while the FTUE is active.
		if(!FTUEManager.IsFTUEActive())
		{
			GameProtoActions.ToggleHUD(true, null);
		}
		Vignette.PopState(gameObject);
		AdsPlatformManager.RaiseToggleXpromoVisibility(true);
	}

	public void OnCloseClicked()
	{
		SVUIManager.Instance.CloseDialog(gameObject, false);
	}
	
	public void OnWaitClicked()
	{
		DailyLoginBonus_Series activeSeason = DailyLoginBonusManager.Instance.GetActiveSeries();					
		int day = (activeSeason != null) ? activeSeason.lastRewardedDate : 0;
		StatManager.Instance.TrackCount ("game_actions", "dialog", "dlb_confirmation_popup", "Wait", "Visit_" + day, 1);  
		
		SVUIManager.Instance.CloseDialog(gameObject, false);
		DailyLoginBonusManager.Instance.openDailyLoginSeriesDialog();
	}
	
	public void OnCollectClick()
	{
		DailyLoginBonus_Series activeSeason = DailyLoginBonusManager.Instance.GetActiveSeries();					
		int day = (activeSeason != null) ? activeSeason.lastRewardedDate : 0;
		StatManager.Instance.TrackCount ("game_actions", "dialog", "dlb_confirmation_popup", "Claim", "Visit_" + day, 1);  

		this.OnCloseClicked();
		DailyLoginBonusManager.Instance.GetActiveSeries().CollectFinalReward(onCollectComplete);
	}
	
	private void onCollectComplete()
	{
		List<BaseReward> garantedRewards = LootTableManager.Instance.RollRewards(DailyLoginBonusManager.Instance.GetActiveSeries().GetFinalRewardName());
		
		for(int i = 0; i < garantedRewards.Count; i++)
		{
			BaseReward reward = garantedRewards[i];
			// Item rewards are granted silently, and a market item reward is granted through
			// Grant.
			if(reward is ItemReward)
			{
				(reward as ItemReward).GrantSilently(false, true, false);
			}
			else if(reward is MarketItemReward)
			{
				if (!(reward as MarketItemReward).Grant()) continue;
			}	
		}
	}
}
