/*
 * Toggles two sets of objects from alert state in SVAlertManager: activeObjects are shown and
 * inactiveObjects hidden when any key in keys has a matching alert, and the reverse otherwise. The
 * lookup depends on type, by ID, by category count or by class-name count, while Manual leaves
 * every object as it is. The state is recomputed on Awake, Start and OnEnable and on each
 * AlertManagerUpdate notification, with the subscription lasting from Awake to OnDestroy.
 */
using UnityEngine;

public class SVAlertBadgeV2 : MonoBehaviour
{
    public enum AlertType
    {
        Manual,
        ID,
        Category,
        ClassName
    }

    public AlertType type;
    public string[] keys;

    public GameObject[] activeObjects;
    public GameObject[] inactiveObjects;

	private void Awake()
    {
        SVEngineNotifications.AlertManagerUpdate += OnAlertManagerUpdate;
        AutoUpdate();
	}

    private void Start()
    {
        AutoUpdate();
    }
	
	private void OnDestroy()
    {
        SVEngineNotifications.AlertManagerUpdate -= OnAlertManagerUpdate;
	}

	private void OnEnable()
	{
		AutoUpdate();
	}

	private void OnAlertManagerUpdate()
	{
		AutoUpdate();
	}

	#region Auto update methods

	private void AutoUpdate()
    {
        bool activateObjects = false;
        switch (type)
        {
            case AlertType.Manual:
                return;
            case AlertType.ID:
                // Stops at the first key with an alert, so the flag is true if any key matches; an
                // empty keys array leaves it false.
                foreach (string key in keys)
                {
                    activateObjects = SVAlertManager.AlertExistsForId(key);
                    if (activateObjects) break;
                }
                break;
            case AlertType.Category:
                foreach (string key in keys)
                {
                    activateObjects = SVAlertManager.NumAlertsForCategory(key) > 0;
                    if (activateObjects) break;
                }
                break;
            case AlertType.ClassName:
                foreach (string key in keys)
                {
                    activateObjects = SVAlertManager.NumAlertsForClassName(key) > 0;
                    if (activateObjects) break;
                }
                break;
            default:
                break;
        }

        foreach (GameObject go in activeObjects)
        {
            // Only objects whose own active flag differs are changed, so repeated updates skip
            // redundant SetActive calls; null entries are skipped.
            if (go != null && go.activeSelf != activateObjects)
            {
                go.SetActive(activateObjects);
            }
        }

        // Inverted so the second set always shows the opposite state.
        activateObjects = !activateObjects;
        foreach (GameObject go in inactiveObjects)
        {
            if (go != null && go.activeSelf != activateObjects)
            {
                go.SetActive(activateObjects);
            }
        }
    }
    #endregion

}
