/*
 * Shows an alert badge whose visibility and counter follow SVAlertManager, with the lookup chosen
 * by type. ID shows a binary indicator when an alert with the key exists, Category sums the counts
 * for the key plus AdditionalKeys, ClassName shows one count, and Manual leaves every update to
 * callers. AutoUpdate re-reads the manager on Awake, Start and OnEnable, on each key change and on
 * every AlertManagerUpdate notification, which is subscribed in Awake and removed in OnDestroy.
 * When the optional tab is deselected, the badge hides itself and removes the matching alerts from
 * the manager, or raises OnClearNotif for Manual badges.
 */
using System;
using UnityEngine;

public class SVAlertBadge : MonoBehaviour
{
    public enum AlertType
    {
        Manual,
        ID,
        Category,
        ClassName
    }

    public AlertType type;
    [SerializeField] private string _key;
    public string[] AdditionalKeys;
    public UILabel counterLabel;
    public GameObject binaryIndicator;
    public SVTab clearWhenDeselectedTab;

    /// <summary>
    /// Raised only for Manual badges, when the linked tab is deselected.
    /// </summary>
    public event Action OnClearNotif;
    void RaiseClearNotif()
    {
        if (OnClearNotif != null)
            OnClearNotif();
    }

    /// <summary>
    /// Setting the key refreshes the badge at once, so the badge shows the new key's state without
    /// waiting for a notification.
    /// </summary>
    public string Key
    {
        get { return _key; }
        set
        {
            _key = value;
            AutoUpdate();
        }
    }

	/// <summary>
	/// Subscribing in Awake rather than OnEnable keeps the badge listening while it is inactive, so
	/// an update can reactivate a hidden badge; the handler is removed only in OnDestroy.
	/// </summary>
	private void Awake()
    {
        SVEngineNotifications.AlertManagerUpdate += OnAlertManagerUpdate;
        if (clearWhenDeselectedTab != null) 
            clearWhenDeselectedTab.OnTabDeselected += ClearNotifs;
        AutoUpdate();
	}

    private void Start()
    {
        AutoUpdate();
    }
	
	private void OnDestroy()
    {
        SVEngineNotifications.AlertManagerUpdate -= OnAlertManagerUpdate;
        if (clearWhenDeselectedTab != null)
            clearWhenDeselectedTab.OnTabDeselected -= ClearNotifs;
	}

	private void OnEnable()
	{
		AutoUpdate();
	}

	private void OnAlertManagerUpdate()
	{
		AutoUpdate();
	}

	private void ClearNotifs()
	{
		// Hides the badge first; for ClassName badges nothing is removed from the manager, so the
		// next update can show the badge again.
		UpdateNumAlerts(0);

        switch (type)
	    {
            case AlertType.Manual:
                RaiseClearNotif();
                break;
            case AlertType.ID:
                SVAlertManager.RemoveAlertById(_key);
                break;
            case AlertType.Category:
                SVAlertManager.RemoveAlertsByCategory(_key);
                if (AdditionalKeys != null && AdditionalKeys.Length > 0)
                {
                    for (int i = 0; i < AdditionalKeys.Length; i++ )
                    {
                        SVAlertManager.RemoveAlertsByCategory(AdditionalKeys[i]);
                    }
                }
                break;
            case AlertType.ClassName:
                break;
            default:
	            break;
	    }

	}

	/// <summary>
	/// Shows the count, hides the binary indicator, then deactivates the whole object when the
	/// count is zero or less; e.g. 3 shows "3", while 0 hides the badge.
	/// </summary>
	public void UpdateNumAlerts(int numAlerts)
    {
        UpdateLabel(numAlerts.ToStringInvariant());
		if (binaryIndicator != null)
		{
			binaryIndicator.SetActive(false);
		}

        gameObject.SetActive(numAlerts > 0);
	}
	
    /// <summary>
    /// Binary mode: true activates the badge with the counter hidden and only the indicator shown;
    /// false just hides the object.
    /// </summary>
    public void UpdateToggleAlert(bool active)
    {
        if (active)
        {
            if (!gameObject.activeInHierarchy)
                gameObject.SetActive(true);

            if (counterLabel != null)
                counterLabel.gameObject.SetActive(false);

            if (binaryIndicator != null)
                binaryIndicator.SetActive(active);
        }
        else
        {
            if (gameObject.activeInHierarchy)
                gameObject.SetActive(false);
        }
    }

	private void UpdateLabel(string text)
	{
		if (counterLabel != null)
		{
			counterLabel.gameObject.SetActive(true);
			counterLabel.text = text;
		}
	}

	#region Auto update methods

	/// <summary>
	/// Manual badges are never refreshed here; their state comes only from outside calls to
	/// UpdateNumAlerts or UpdateToggleAlert.
	/// </summary>
	private void AutoUpdate()
    {
        switch (type)
        {
            case AlertType.Manual:
                break;
            case AlertType.ID:
                UpdateToggleAlert(SVAlertManager.AlertExistsForId(_key));
                break;
            case AlertType.Category:
                // E.g. 2 alerts for the key and two additional keys with 1 and 0 alerts show "3".
                int numAlertsForCategory = SVAlertManager.NumAlertsForCategory(_key);
                if (AdditionalKeys != null && AdditionalKeys.Length > 0)
                {
                    for (int i = 0; i < AdditionalKeys.Length; i++)
                    {
                        numAlertsForCategory += SVAlertManager.NumAlertsForCategory(AdditionalKeys[i]);
                    }
                }
                UpdateNumAlerts(numAlertsForCategory);
                break;
            case AlertType.ClassName:
                UpdateNumAlerts(SVAlertManager.NumAlertsForClassName(_key));
                break;
            default:
                break;
        }


    }
    #endregion

}
