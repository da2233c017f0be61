/*
 * Backs the end-of-cruise rewards dialog. Getters report goal and first-milestone progress,
 * contributors, the player's rank and earned rewards, drawing on the inherited _cruiseToShow, cpf
 * and the manager. Awake initializes and subscribes CheckIfClose to the reward cell's static
 * RewardDoobered event. Each notification is counted, and once the count reaches the number of
 * earned rewards the handler unsubscribes and closes the dialog. OnDialogClosing also unsubscribes
 * and raises OnDialogClosed.
 */
using Legacy.Wellezo.Dravalin;
using Legacy.Wellezo.Dravalin.LeaderboardsV2Model;
using Legacy.Wellezo.Vendor;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CruiseShipRewardsViewModel : CruiseShipViewModelBase
{
    private bool _startSlider = false;
    private bool _startSlideOut = false;
    /// <summary>
    /// Counts RewardDoobered notifications received since Awake; CheckIfClose compares it with the
    /// earned reward count.
    /// </summary>
    private int _rewardsDoobered = 0;
    public CruiseShipRewardsViewModel()
        : base()
    {

    }

    public static event System.Action OnDialogClosed;

    public void Awake()
    {
        Initialize(null, null);
        CruiseShipRewardCellViewModel.RewardDoobered += CheckIfClose;
    }

    public override void Initialize(ViewModelBase parent, params object[] models)
    {
        base.Initialize(parent, models);
    }

    public bool GoalAchieved
    {
        get
        {
            if (_cruiseToShow == null)
            {
                return false;
            }

            // The goal is reached when the guild score is at least the goal; an equal score
            // counts.
            return _cruiseToShow.GuildScore >= _cruiseToShow.Goal;
        }
    }

    public bool True
    {
        get { return true; }
    }

    public bool StartSlideOut
    {
        get
        {
            return _startSlideOut;
        }
    }

    public float GuildRewardProgress
    {
        get
        {
            // A zero goal returns 0 instead of dividing. For example, score 150 of goal 200 gives
            // 0.75, and a score above the goal gives more than 1.
            if (_cruiseToShow == null || _cruiseToShow.Goal == 0)
            {
                return 0;
            }
            return (float)_cruiseToShow.GuildScore / (float)_cruiseToShow.Goal;
        }
    }

    public int PreviousGuildGoal
    {
        get
        {
            if (_cruiseToShow == null)
            {
                return 0;
            }

            return _cruiseToShow.Goal;
        }
    }


    public List<LeaderboardPlayerData> Contributors
    {
        get
        {
            if (_cruiseToShow == null)
            {
                return null;
            }

            return _cruiseToShow.AllTopContributors;
        }
    }

    public List<LeaderboardPlayerData> PlayerStats
    {
        get
        {
            return cpf.PlayerStats;
        }
    }

    private int FirstMilestone
    {
        get
        {
            // The goal is scaled by the first milestone percent and floored; goal 1000 with 0.25
            // gives 250. It reads cpf.CurrentCruise, not _cruiseToShow.
            return Mathf.FloorToInt(cpf.CurrentCruise.Goal * CruiseShipManager.Instance.MilestoneGoalPercents[0]);
        }
    }

    public bool FirstMilestoneReached
    {
        get
        {
            if (_cruiseToShow == null)
            {
                return false;
            }

            return _cruiseToShow.GuildScore >= FirstMilestone;
        }
    }

    public int AmountGoalMissed
    {
        get
        {
            // Points short of the first milestone, clamped at zero. Milestone 250 with score 180
            // gives 70; score 300 gives 0.
            int val =  FirstMilestone - (int)(cpf.CurrentCruise.GuildScore);

            return val > 0 ? val : 0;
        }
    }

    public int Rank
    {
        get
        {
            if (PlayerStats == null)
            {
                return 1;
            }

            // Linear search for the local player. The stored rank is zero-based, so 1 is added,
            // and a player not in the list shows as 1.
            foreach (LeaderboardPlayerData member in PlayerStats)
            {
                if (member.PlayerId == SVGameManager.PlayerIDString)
                {
                    return (int)member.Rank + 1;
                }
            }

            return 1;
        }
    }

    public Dictionary<string, int> RewardsDict
    {
        get
        {
            List<IGrantableReward> rewardsEarned = CruiseShipManager.Instance.RewardsEarned;

            // Keyed by ItemId through Dictionary.Add, which throws on a repeated key, so earned
            // rewards must have distinct ItemIds.
            Dictionary<string, int> rewards = new Dictionary<string, int>(0);
            if (rewardsEarned != null)
            {
                foreach (IGrantableReward notitemReward in rewardsEarned)
                {
                    rewards.Add(notitemReward.ItemId, notitemReward.Quantity);
                }
            }

            return rewards;
        }
    }

    public void CheckIfClose()
    {
        _rewardsDoobered++;

        // Closes on the notification that brings the count up to the number of earned rewards, for
        // example the third of three.
        if (_rewardsDoobered >= CruiseShipManager.Instance.RewardsEarned.Count)
        {
            CruiseShipRewardCellViewModel.RewardDoobered -= CheckIfClose;
            SVUIManager.Instance.CloseDialog(gameObject);
        }
    }

    public void OnDialogClosing()
    {
        // Removing the handler again is harmless if CheckIfClose already did so, since removing a
        // delegate that is not attached changes nothing.
        CruiseShipRewardCellViewModel.RewardDoobered -= CheckIfClose;

        if (OnDialogClosed != null)
        {
            OnDialogClosed();
        }
    }
}
