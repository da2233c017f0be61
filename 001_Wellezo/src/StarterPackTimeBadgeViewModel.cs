/*
 * Exposes bound properties for a starter-pack countdown badge, all read from the static escalation
 * end time and other state of IAPDynamicStarterPack plus an experiment variant. Awake initializes
 * the view model unconditionally, and Start does so again only when IsInitialized is false. Start
 * also subscribes to HUD-widget and starter-pack events so that isActive is re-notified; OnDestroy
 * removes both handlers.
 */
using UnityEngine;
using Legacy.Wellezo.Demeter;
using Legacy.Wellezo;
using Legacy.Wellezo.Dravalin;
using Wellezo.Core.Util;

public class StarterPackTimeBadgeViewModel : ViewModelBase
{
    private void Start()
    {
        if (!IsInitialized)
        {
            Initialize(null, null);
        }
        HUDWidgetPriorityHandler.HudWidgetDisabled += OnHudWidgetDisabled;

        SVGameNotifications.StarterPackChanged += SVGameNotifications_StarterPackChanged;
    }

    private void SVGameNotifications_StarterPackChanged() 
    {
        NotifyPropertyChanged(nameof(isActive));
    }

    public void Awake()
    {
        Initialize(null, null);
    }

    protected override void OnDestroy()
    {
        // Cleanup
        HUDWidgetPriorityHandler.HudWidgetDisabled -= OnHudWidgetDisabled;
        SVGameNotifications.StarterPackChanged -= SVGameNotifications_StarterPackChanged;
    }

    public void OnHudWidgetDisabled()
    {
        NotifyPropertyChanged(nameof(isActive));
    }

    public bool isActive
    {
        get
        {
            if (IAPDynamicStarterPack.Instance != null)
            {
                // A variant greater than 0 means the UI revamp experiment is on; 0 or below hides
                // the badge.
                int experimentKey = EosManager.Instance.GetExperimentVariantAsInt("tt_starterpack_UIrevamp");
                bool hasNextStarter = IAPDynamicStarterPack._starterEscalationEndTime != 0 && IAPDynamicStarterPack.Instance.doesNextStarterPackExist();
                // The badge shows only when all of these hold: the revamp is on, an escalation end
                // time is set, a next pack exists, the previous starter id is non-empty, and the
                // end time is still in the future.
                return experimentKey > 0 
                    && hasNextStarter
                    && IAPDynamicStarterPack.oldStarterId != string.Empty
                    && SVTime.SecondsUntil(IAPDynamicStarterPack._starterEscalationEndTime) > 0;
            }
            else
            {
                return false;
            }
        }
    }

    public bool isStarterUIRevampActive
    {
        get
        {
            int experimentKey = EosManager.Instance.GetExperimentVariantAsInt("tt_starterpack_UIrevamp");
            return experimentKey > 0;
        }
    }

    [Observe(ObserveFrequency.Second)]
    public float timeLeftStarter
    {
        get
        {
            float time;
                // This is read straight from the static end time with no null or zero guard,
                // unlike isActive.
                time = SVTime.SecondsUntil(IAPDynamicStarterPack._starterEscalationEndTime);

            return time;
        }
    }

    public bool isActiveTimeStarter
    {
        get
        {
            return (SVTime.SecondsUntil(IAPDynamicStarterPack._starterEscalationEndTime) > 0);
        }
    }

    public bool isNotActiveKindle
    {
        get
        {
            // Inverts the Kindle flag so bindings can enable the element on every other platform.
            return !WellezoConstants.IsKindle;
        }
    }
}
