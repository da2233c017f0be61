/*
 * Shows the expansion sale dialog: a row of up to five check marks for purchases made on sale, a
 * progress value, the countdown and the discount. A button pans the camera to the first land on
 * sale. The dialog listens to the UI timer from Start until OnDestroy and closes itself when the
 * sale time runs out.
 */
using System.Collections.Generic;
using UnityEngine;

public class LandExpansionSaleDialog : ViewModelBase {
	public GameObject[] SignChecks = new GameObject[5];
	private float totalLandSaleRewards = 5f;
	
	private void Start() {
		if (!IsInitialized) {
			Initialize();
		}
		if (SignChecks != null) {
			// Marks one check per sale purchase, capped at five, and the newest one at index
			// TotalPurchasedOnSale-1 appears after a delay. With 3 purchases, checks 0 and 1 show
			// at once and check 2 fades in. With 7 purchases, no index matches the newest, so all
			// five show at once.
			for (int i = 0; i < Mathf.Min(LandExpansionManager.Instance.TotalPurchasedOnSale, 5); i++) {
				if (i == LandExpansionManager.Instance.TotalPurchasedOnSale-1) {
					StartCoroutine(ShowTick(i));
				} else if (SignChecks[i] != null) {
					SignChecks[i].SetActive(true);
				}
			}
		}
		SVGameNotifications.UITimerUpdate += OnUITimerUpdated;
	}

	private System.Collections.IEnumerator ShowTick(int i) {
		yield return new WaitForSeconds(0.8f);
		SignChecks[i].SetActive(true);
	}

	public void OnUITimerUpdated() {
		NotifyPropertyChanged("timeLeft");	
		NotifyPropertyChanged("discountPercentage");
		//close
		if (this.timeLeft <= 0) {
			SVUIManager.Instance.CloseDialog(this.gameObject);
		}
	}


    public string State {
        get {
            if (LandExpansionManager.Instance.TotalPurchasedOnSale < LandExpansionManager.UNLOCKED_SALE_REWARD_COUNT) {
                return "RewardLimitNotMet";
            } else {
                return "RewardLimitMet";
            }
        }
    }

	protected override void OnDestroy() {
		SVGameNotifications.UITimerUpdate -= OnUITimerUpdated;
	}

	public long timeLeft {
		get { return LandExpansionManager.Instance.TimeLeft; }		
	}
	public float getPointsSlider {
		// Fraction of the five rewards reached; for example, 3 purchases give 0.6.
		get { return LandExpansionManager.Instance.TotalPurchasedOnSale / totalLandSaleRewards; }
	}
	public int discountPercentage {
		get { return LandExpansionManager.Instance.SaleDiscountPercentage; }
	}
	public virtual void OnCloseClick() {
		SVUIManager.Instance.CloseDialog(this.gameObject);
	}

	public void OnClicked() {
		SVUIManager.Instance.CloseAllDialogs();

		ProtoLandExpansion FirstLand = LandExpansionManager.Instance.FirstLandOnSale();
		// Integer offset of a third of the screen width and a quarter of its height, for example
		// 360 and 480 on a 1080 by 1920 screen.
		Vector3 PanOffset = new Vector3(Screen.width / 3, Screen.height / 4, 0);
		if (FirstLand != null) {
			StatManager.Instance.TrackCount("game_actions", "exp_sale_motd", LandExpansionManager.Instance.TotalPurchasedOnSale.ToString(), "show_me", "exp_sale", null);
			GameActionUtils.PanCameraUninterruptedOffset(FirstLand.position, PanOffset, -5000000, () => { LandExpansionManager.Instance.OnTapWorld(FirstLand); });
		}
	}
}
