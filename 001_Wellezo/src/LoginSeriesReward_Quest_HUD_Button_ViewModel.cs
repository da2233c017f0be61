/*
 * Decides whether the login-series HUD button and its quest icon show. It combines the regular
 * login series state, the daily drip state from RUXManager, the player level, an experiment
 * variant and the completion of the final birthday quest.
 */
using UnityEngine;

public class LoginSeriesReward_Quest_HUD_Button_ViewModel : ViewModelBase {
	
	[Unbindable]
	public void Start() {
		this.Initialize();
	}

	[Observe(ObserveFrequency.Second)]
	public virtual bool ShouldShowIcon {
		get { return LoginSeriesRewardManager.Instance.GetActiveRegularSeries() != null && LoginSeriesRewardManager.Instance.IsLoginSeriesFrenzyEnabled() && !isRuxActive;}
	}

	public virtual bool isRuxActive { 
		get { 
			bool result = false;
			if (RUXManager.Instance != null) {
				// The daily drip counts as active only while it is shown and its remaining time is
				// above zero.
				result = RUXManager.Instance.ShouldShowDailyDrip() && timeUntilDailyDripEnds > 0;
			}
			return result;
		}
	}

	public int timeUntilDailyDripEnds {
		get { 
			int result = 0;
			if (RUXManager.Instance != null) {
				result = RUXManager.Instance.TimeUntilDailyDripEnds;
			}
			return result;
		}
	}

	[Observe(ObserveFrequency.Second)]
	public virtual bool ShouldShowQuestIcon {
		get {
			// Requires level 9 or higher and an experiment variant of at least 1.
			bool product = SVLevelManager.Instance.Level >= 9 && !(EosManager.Instance.GetExperimentVariantAsInt("tt_birthday_frenzy_2018_onoff") < 1);
			product = product && !AreFrenzyQuestsCompleted;
			return product && ShouldShowIcon;
		}
	}

	public virtual bool AreFrenzyQuestsCompleted {
		// Only the sixth quest is checked to decide that the series is complete.
		get { return SVQuestManager.isQuestCompleted("QST_BIRTHDAY_2018_6"); }
	}
}
