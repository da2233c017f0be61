/*
 * Exposes two bindable flags for the daily login bonus board object, both read live from
 * DailyLoginBonusManager, and re-announces them when experiments load, the network connection
 * changes or the PeriodicUpdate9Sec notification fires. A click logs a HUD click stat and opens
 * the series dialog. Start initializes the view model itself if no parent did, then registers its
 * GameObject with the manager; OnDestroy removes each subscription made in Awake and Start.
 */
using UnityEngine;

public class DailyLoginBonusGameboardProp : ViewModelBase
{
	private bool _expLoaded;

	/// <summary>
	/// Computed on each read, so bindings see a change only after RefreshProperties raises the
	/// notification.
	/// </summary>
	public bool Enabled
	{
		get
		{
			return DailyLoginBonusManager.Instance.IsFeatureReady();
		}
	}

	public bool Active
	{
		get
		{
			return DailyLoginBonusManager.Instance.hasUnclaimedReward();
		}
	}

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
	}

	public void OnClick()
	{
		StatManager.Instance.TrackCount("hud_clicks", "dialog", "daily_login_bonus", "click", 1L);
		DailyLoginBonusManager.Instance.openDailyLoginSeriesDialog();
	}

	private void Awake()
	{
		NetStatus.ConnectionEvent += NetStatus_ConnectionEvent;
	}

	private void Start()
	{
		SVExperimentManagerBase.OnNewExperimentOverrides += OnExperimentsLoaded;
		EosManager.Instance.ExperimentsInitialized += OnExperimentsLoaded;
		SVGameNotifications.PeriodicUpdate9Sec += RefreshProperties;
		if (!base.IsInitialized)
		{
			Initialize(null);
		}
		RefreshProperties();
		DailyLoginBonusManager.Instance.RegisterGameboardObject(base.gameObject);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		// Unity's bool check skips the unsubscribe if the manager has already been destroyed.
		if ((bool)EosManager.Instance)
		{
			EosManager.Instance.ExperimentsInitialized -= OnExperimentsLoaded;
		}
		SVGameNotifications.PeriodicUpdate9Sec -= RefreshProperties;
		SVExperimentManagerBase.OnNewExperimentOverrides -= OnExperimentsLoaded;
		NetStatus.ConnectionEvent -= NetStatus_ConnectionEvent;
	}

	private void OnExperimentsLoaded()
	{
		_expLoaded = true;
		RefreshProperties();
		// Unhooks only the EosManager event after its first call; the experiment-override
		// subscription stays until OnDestroy.
		EosManager.Instance.ExperimentsInitialized -= OnExperimentsLoaded;
	}

	private void NetStatus_ConnectionEvent(bool online)
	{
		RefreshProperties();
	}

	private void RefreshProperties()
	{
		NotifyPropertyChanged("Enabled");
		NotifyPropertyChanged("Active");
	}
}
