/*
 * Shows a persistent cruise ship HUD button for a limited time. Initialize schedules HideHUDButton
 * for the fixed delay after the current Unix time, and a change that leaves the player with no
 * alliance also hides it. Both paths clear the inherited _show flag and re-notify the inherited
 * active property.
 */
using Legacy.Wellezo.Dravalin;
using Legacy.Wellezo.Vendor;
using UnityEngine;

public class CruiseShipPersistentHUDButtonViewModel : CruiseShipHUDButtonViewModel
{
    private const int HIDE_IN_SECONDS = 420; // 7 minutes

    public CruiseShipPersistentHUDButtonViewModel()
     : base()
    {
    }

    public override void Initialize(ViewModelBase parent, params object[] models)
    {
        base.Initialize(parent, models);

        AllianceManager.CurrentAllianceChanged += OnAllianceChanged;

        SchedulerManager.ScheduleWithLocalTimestamp(SVTime.CurrentUnix() + HIDE_IN_SECONDS, HideHUDButton);
    }

    protected override void OnDestroy()
    {
        AllianceManager.CurrentAllianceChanged -= OnAllianceChanged;

        base.OnDestroy();
    }

    private void OnAllianceChanged()
    {
        if (AllianceManager.CurrentAlliance == null)
        {
            _show = false;
        }

        // This notifies even when an alliance is still present, so the binding re-reads the active
        // state after any alliance change.
        NotifyPropertyChanged(ACTIVE_PROPERTY);
    }

    private void HideHUDButton()
    {
        _show = false;
        _hasShownThisSession = true;
        NotifyPropertyChanged(ACTIVE_PROPERTY);
    }
}
