/*
 * Fills an XP toaster with localized labels and reward cells, then dismisses the required
 * SVToaster after a timeout. Start reads dismissTimeout only once, when it schedules
 * OnDismissSecondsElapsed, so a Setup call made after Start does not change when the toaster
 * closes. Setup lays out up to three level reward cells and up to two mid-level cells. A static
 * counter shared by every instance picks which of the two groups is shown.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(SVToaster))]
public class XpToaster : MonoBehaviour
{
    public GameObject levelRewardCell;
    public GameObject midLevelRewardCell;
    public GameObject levelRewardGrid;
    public GameObject midLevelRewardGrid;
    public GameObject midLevelRewardGroup;
    public GameObject levelRewardGroup;
    public UILabel levelRewardLabel;
    public UILabel levelEmptyRewardLabel;
    public UILabel midLevelRewardLabel;

    /// <summary>
    /// Counts Setup calls across all toasters. When mid-level rewards exist, they show only while
    /// this count is even, so successive toasters alternate between the two groups.
    /// </summary>
    private static int shown = 0;
    private SVToaster _toaster;
    public float dismissTimeout = 1f;

    void Start()
    {
        _toaster = GetComponent<SVToaster>();

        // Converts seconds to whole milliseconds and drops any fraction, so 1.5 becomes 1500.
        SchedulerManager.Instance.Scheduler().OneTimeCallbackRelative((long)(dismissTimeout*1000), OnDismissSecondsElapsed);
    }

    private void AddRewards(List<KeyValuePair<string, int>> rewards, GameObject grid, GameObject cellPrefab, int maxRewards, float cellWidth)
    {
        if (rewards == null)
            return;

        int i = 0;
        int rewardCount = Mathf.Min(maxRewards, rewards.Count);
        // Reward children
        foreach (KeyValuePair<string, int> reward in rewards)
        {
            XpToasterCell cell = NGUITools.AddChild(grid, cellPrefab).GetComponent<XpToasterCell>();
            cell.Setup(reward.Key, reward.Value);
            // Centers the row on zero using the clamped count: three cells 100 wide sit at -100, 0
            // and 100, and two cells 115 wide sit at -57.5 and 57.5.
            float x = i * cellWidth - (rewardCount - 1) * cellWidth / 2;
            cell.gameObject.transform.localPosition = new Vector3(x, 0, 0);
            ++i;
            if (i >= maxRewards)
                break;
        }
    }

    public void Setup(Dictionary<string, object> tokens, List<KeyValuePair<string, int>> levelRewards, List<KeyValuePair<string, int>> midLevelRewards, float timeoutSeconds)
    {
        dismissTimeout = timeoutSeconds;

        if (levelRewardLabel != null)
        {
            levelRewardLabel.text = Legacy.Wellezo.Dravalin.ZLocalization.ZLoc.T("Dialogs", "XpToaster_LevelText", tokens);
            levelRewardLabel.gameObject.SetActive(levelRewards != null && levelRewards.Count > 0);
        }

        if (levelEmptyRewardLabel != null)
        {
            levelEmptyRewardLabel.text = Legacy.Wellezo.Dravalin.ZLocalization.ZLoc.T("Dialogs", "XpToaster_EmptyLevelText", tokens);
            // Of the two level labels, only one is active: the reward text when level rewards
            // exist, the empty text otherwise.
            levelEmptyRewardLabel.gameObject.SetActive(levelRewards == null || levelRewards.Count <= 0);
        }

        if (midLevelRewardLabel != null)
        {
            midLevelRewardLabel.text = Legacy.Wellezo.Dravalin.ZLocalization.ZLoc.T("Dialogs", "XpToaster_MidLevelText", tokens);
        }

        AddRewards(levelRewards, levelRewardGrid, levelRewardCell, 3, 100);
        AddRewards(midLevelRewards, midLevelRewardGrid, midLevelRewardCell, 2, 115);

        // Toggle visibility of the two parts of the display grid
        bool showsMidLevelRewards = midLevelRewards != null && midLevelRewards.Count > 0;
        // With mid-level rewards present, the first Setup (count 0) shows them, the second shows
        // level rewards, and so on.
        bool midLevelVisible = showsMidLevelRewards && ((shown % 2) == 0);

        if (midLevelRewardGroup != null)
        {
            midLevelRewardGroup.SetActive(midLevelVisible);
        }
        if (levelRewardGroup != null)
        {
            levelRewardGroup.SetActive(!midLevelVisible);
        }
        shown++;
    }

    public void OnDismissSecondsElapsed()
    {
        _toaster.Dismiss();
    }
}
