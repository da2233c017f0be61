/*
 * Runs the dialog that pays out the land expansion sale reward. It previews the rewards of the
 * Land_Expansion_Sale_Loot loot table for display. On the button it rolls that same table, grants
 * each grantable result, saves the user data and flags the reward as collected. The hardware back
 * button is refused with a toaster. Timer ticks refresh the countdown and the discount from Start
 * until OnDestroy.
 */
using System;
using System.Collections.Generic;
using Wellezo.Core.Util;
using UnityEngine;
using Legacy.Wellezo.Dravalin.ZLocalization;

public class LandExpansionSaleRewardDialog : ViewModelBase , IHardwareBackButtonHandler{
	
	protected System.Action _callback;
	
	private float totalLandSaleRewards = 5f;
	
	private void Start() {
		if (!IsInitialized) {
			Initialize();
		}
		SVGameNotifications.UITimerUpdate += OnUITimerUpdated;
	}

	/**
	 * IHarwdareBackButtonHandler implementation
	 **/
	public void OnHardwareBackButtonPressed(ref BackButtonFlags flags) {
		ToasterHelper.ShowInfoToaster(ZLoc.T2("Dialogs","Toaster_BackButtonDisabled"));
		// With both flags off, the engine neither acts on the back press nor closes the dialog.
		flags.BackButtonEnabled = false;
		flags.CloseDialogInEngine = false;
	}
	
	public void OnUITimerUpdated() {
		NotifyPropertyChanged("timeLeft");	
		NotifyPropertyChanged("discountPercentage");
	}

	protected override void OnDestroy() {
		SVGameNotifications.UITimerUpdate -= OnUITimerUpdated;
	}

	public long timeLeft {
		get { return LandExpansionManager.Instance.TimeLeft; }		
	}

	public float getPointsSlider {
		get { return LandExpansionManager.Instance.TotalPurchasedOnSale / totalLandSaleRewards; }
	}

	public int discountPercentage {
		get { return LandExpansionManager.Instance.SaleDiscountPercentage;}
	}
	
	public virtual void OnCloseClick() {
		SVUIManager.Instance.CloseDialog(this.gameObject);
	}

	public void OnButtonClick() {
		SVDialog dialogBase = this.GetComponent<SVDialog>();
		// Without an SVDialog component, nothing is granted, closed or marked as collected.
		if (dialogBase != null) {
			DooberRewards();
			dialogBase.CloseDialog(false);
			LandExpansionManager.Instance.HasRewardCollected = true;
			
		}
	}

	protected void DooberRewards() {
		//You can't just give these player, you must give them a doober!
		if (UICamera.mainCamera != null) {
			// The point at the centre of the UI camera's view, 10 units in front, is where the
			// doobers start. Without a camera, no reward is spawned.
			Vector3 position = UICamera.mainCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 10f));
			List<BaseReward> retval = SpawnReward(position);
		}
	}
	
    /// <summary>
    /// Give our player some loot!
    /// </summary>
    /// <param name="position">where the loot will land</param>
    /// <param name="description">why the player is getting it</param>
    public List<BaseReward>  SpawnReward(Vector3 position, string description = "") {
        if(LootTableManager.Instance != null && InventoryHelper.GrantedMarketItems != null) {
			ProtoLootTable protoLootTable = SVProtoDatabase.GetDataByTypeAndId<ProtoLootTable>("Land_Expansion_Sale_Loot");
			if (protoLootTable != null) {
				List<BaseReward> rewards = LootTableManager.Instance.RollRewards(protoLootTable.id);
				foreach (BaseReward reward in rewards) {
					// Rewards that are not grantable are returned but neither granted nor tracked.
					// Dooberable ones are granted through their doobers at the given position, and
					// the others are granted directly with Grant.
					if (reward is IGrantableReward) {
						StatManager.Instance.TrackCount("game_actions", "special_inventory_gain", "expansion_sale", null, reward.ItemId, reward.Quantity);
						if (reward is IDooberableReward) {
							(reward as IDooberableReward).GrantWithDoobers(position);
						} else if(!(reward as IGrantableReward).Grant(false)) {
							continue;
						}
					}
				}
				// The save happens once, after the loop. It is skipped, and null is returned, when
				// the managers or the loot table are missing.
				SVGameManager.RequestSaveUserBlob();
				return rewards;
			}
		}
		return null;
	}

	public KeyValuePair<string, int>[] peekRewards
	{
		get
		{
			Dictionary<string, int> toReturn = PeekRewards();
			if (toReturn == null) {
				// Missing managers or a missing table give an empty array rather than null.
				return new KeyValuePair<string, int>[0];
			}
			List<KeyValuePair<string, int>> kvpList = new List<KeyValuePair<string, int>>(toReturn);
			return kvpList.ToArray();

		}
		
	}

    public Dictionary<string, int>  PeekRewards() {
        if(LootTableManager.Instance != null && InventoryHelper.GrantedMarketItems != null) {
            ProtoLootTable protoLootTable = SVProtoDatabase.GetDataByTypeAndId<ProtoLootTable>("Land_Expansion_Sale_Loot");
			if (protoLootTable != null) {
				LootArgs args = new LootArgs(protoLootTable.id);
				// Peeks at the table's doobers without rolling or granting anything.
				return LootTableManager.Instance.PeekDoobers(args);
			}
		}
		return null;
	}
}
