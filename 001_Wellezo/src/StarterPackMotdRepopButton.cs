/*
 * Drives a HUD button that shows a countdown until a message-of-the-day offer can pop again, and
 * opens that offer when clicked. Start reads the ProtoMotd from the SVDataScript on the same
 * object, creates the timer and runs refresh. It then subscribes to dialog, quest, HUD-widget and
 * starter-pack events, and each of them leads back to refresh. refresh works out the end
 * timestamp, pushes it into the timer and notifies the bound properties. OnRepopExpired does the
 * same notifying when the timer fires, and OnDestroy removes the subscriptions.
 */
using UnityEngine;

//-----------------------------------------------------------------------------
public class StarterPackMotdRepopButton : ViewModelBase
{
	/// <summary>
	/// Holds either a literal number of seconds or a setting key; refresh tries the number first.
	/// </summary>
	public string repopDuration = 14400.ToString();
	public bool popOnCloseOnly = false;
	public bool useLimitedTimeData;
	public bool popBeforeMOTD;

	private ProtoMotd _motdData = null;
	protected TimestampTimer _repopEndTimestampTimer = null;

	public void Start()
	{
		SVDataScript script = GetComponent<SVDataScript>();
		// This must be assigned before refresh runs, because refresh dereferences _motdData
		// without a null check.
		_motdData = script.Data as ProtoMotd;

		_repopEndTimestampTimer = new TimestampTimer();
		_repopEndTimestampTimer.SetCallback(OnRepopExpired);
		refresh();

		// Attach to repopup notifications
		if (!popOnCloseOnly)
		{
			SVEngineNotifications.UIOpenDialog += UIDialogCallback;
		}
		SVEngineNotifications.UICloseDialog += UIDialogCallback;

		SVEngineNotifications.QuestCompleteEvent += HandleQuestComplete;
		HUDWidgetPriorityHandler.HudWidgetDisabled += HandleHUDWidgetDisabled;
		SVGameNotifications.StarterPackChanged += SVGameNotifications_StarterPackChanged;

		if (!IsInitialized)
		{
			Initialize(null, null);
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		SVEngineNotifications.UIOpenDialog -= UIDialogCallback;
		SVEngineNotifications.UICloseDialog -= UIDialogCallback;

		SVEngineNotifications.QuestCompleteEvent -= HandleQuestComplete;
		HUDWidgetPriorityHandler.HudWidgetDisabled -= HandleHUDWidgetDisabled;
		SVGameNotifications.StarterPackChanged -= SVGameNotifications_StarterPackChanged;
	}

	private void refresh()
	{
		// check for repopDuration

		// repopDuration is an int?
		int duration;
		bool isInt = int.TryParse(repopDuration, out duration);
		if (!isInt)
		{
			// A non-numeric value is treated as a setting key; if the setting is missing or
			// resolves to 0, the default of 14400 is used.
			ProtoSetting setting = SVProtoDatabase.GetSetting(repopDuration);
			duration = (setting != null) ? (int)setting : 0;

			//if the SQDC lookup fails, use the default repop length
			if(duration == 0)
				duration = 14400;
		}

		long repopEndTimestamp;
		// duration is only used in the non-limited branch below; the limited-time branches take
		// their length from the MOTD data.
		if (useLimitedTimeData)
		{
			// When no runtime expiration has been set yet (0 or less), the end is now plus
			// limitedSeconds, taken from the expression when it is present and from the plain
			// field otherwise.
			if (popBeforeMOTD && _motdData.runtimeLimitedTimeExpiration <= 0)
			{
				var limitedSeconds = ProtoExpressionExtensions.IsNullOrEmpty(_motdData.limitedTimeSecondsExpression)
					? _motdData.limitedTimeSeconds
					: _motdData.limitedTimeSecondsExpression.EvaluateOrDefault(0);
				repopEndTimestamp = SVTime.CurrentUnix() + limitedSeconds;
			}
			else
			{
				repopEndTimestamp = _motdData.runtimeLimitedTimeExpiration;
			}
		}
		else
		{
			// The base is the escalation end time when it is nonzero, otherwise the next allowed
			// autopop. For example, with a next autopop of 10000, a cooldown of 3600 and a
			// duration of 14400, the end is 10000 - 3600 + 14400 = 20800.
			repopEndTimestamp = IAPDynamicStarterPack._starterEscalationEndTime == 0 ?
			(_motdData.runtimeNextAllowedAutopop - _motdData.getAutopopCooldownSeconds) + duration :
			(IAPDynamicStarterPack._starterEscalationEndTime - _motdData.getAutopopCooldownSeconds) + duration;
		}

		// The timer is only reset when the computed end differs, so repeated refreshes that
		// produce the same value leave it untouched.
		if (_repopEndTimestampTimer.GetTimestamp() != repopEndTimestamp)
		{
			_repopEndTimestampTimer.SetTimestamp(repopEndTimestamp);
		}

		NotifyPropertyChanged(nameof(timeLeft));
		NotifyPropertyChanged(nameof(isActive));
		NotifyPropertyChanged(nameof(areRequirementsMet));
	}

	//---------------------------------------------------------------------
	// // ViewModel properties
	//---------------------------------------------------------------------
	[Observe(ObserveFrequency.Second)]
	public float timeLeft
	{
		get
		{
			if (_repopEndTimestampTimer == null)
			{
				return 0f;
			}

			// This becomes 0 or negative once the end timestamp has passed, which is what turns
			// isActive false.
			var time = SVTime.SecondsUntil(_repopEndTimestampTimer.GetTimestamp());
			return time;
		}
	}

	public bool isActive
	{
		get
		{
			var hudShow = true;

			if (_motdData == null)
			{
				return false;
			}

			// All three must hold: time remains, the MOTD requirements pass, and the static
			// hudShow flag is true.
			return timeLeft > 0 && _motdData.CheckRequirements() && IAPDynamicStarterPack.hudShow == hudShow;
		}
	}

	public bool areRequirementsMet
	{
		get
		{
			if (_motdData == null)
			{
				return false;
			}

			return _motdData.CheckRequirements();
		}
	}

	//---------------------------------------------------------------------
	// // UI callback handling
	//---------------------------------------------------------------------
	void UIDialogCallback(string dialogId)
	{
		Scheduler scheduler = SchedulerManager.Instance.Scheduler();
		// The refresh is deferred by a one-time scheduler callback instead of running inside the
		// dialog notification itself.
		scheduler.OneTimeCallbackRelative(1, () => {
			refresh();
		});
	}

	// It is possible that quest completion results in an ER or deletion, both of which alter hudShow.
	// So check your facts after processing the quest.
	protected void HandleQuestComplete(string questId)
	{
		refresh();
	}
	protected void HandleHUDWidgetDisabled()
	{
		refresh();
	}
	protected void SVGameNotifications_StarterPackChanged()
	{
		refresh();
	}
	protected void SVGameNotifications_PeriodicUpdate9Sec()
	{
		refresh();
	}

	//---------------------------------------------------------------------
	// // End repop user handling
	//---------------------------------------------------------------------
	private void OnRepopExpired(TimestampTimer timestampTimer)
	{
		// The shared hudShow state is reset first, so that isActive is re-read against the updated
		// flag.
		IAPDynamicStarterPack.resethudShow();
		NotifyPropertyChanged(nameof(timeLeft));
		NotifyPropertyChanged(nameof(isActive));
		NotifyPropertyChanged(nameof(areRequirementsMet));
	}

	//---------------------------------------------------------------------
	// // User actions
	//---------------------------------------------------------------------
	public virtual void OnClick()
	{
		// This needs _motdData, so it fails if Start has not assigned it.
		StatManager.Instance.TrackCount("hud_clicks", "motd", _motdData.id, "hud_icon_click", 1);
		//Open MotdMainDialog
		MotdMainDialog.OpenCustomMotd(_motdData, false, false, false);
	}
}
