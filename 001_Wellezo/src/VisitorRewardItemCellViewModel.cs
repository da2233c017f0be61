/*
 * Backs one reward cell by taking an ItemReward from the first model and exposing its icon and
 * quantity for binding.
 */
using UnityEngine;
using Pathfinding;

public class VisitorRewardItemCellViewModel : ViewModelBase
{
    private ItemReward _reward;

    public VisitorRewardItemCellViewModel()
    {
    }

    public override void Initialize(ViewModelBase parent, object[] models)
    {
        base.Initialize(parent, models);

        // Any other first model leaves _reward null, so GetRewardIcon returns an empty string and
        // GetAmount returns 0.
        if (models.Length > 0 && models[0] is ItemReward)
        {
            _reward = (ItemReward)models[0];
        }
    }

    /// <summary>
    /// /// Lookup ProtoInventoryItem.icon
    /// </summary>
    public string GetRewardIcon
    {
        get
        {
            if (_reward == null)
            {
                return string.Empty;
            }

            // Get Icon from _reward, Look up ProtoInventoryItem data
            return _reward.ProtoItem.icon;
        }
    }

    /// <summary>
    /// Amount of the reward
    /// </summary>
    public int GetAmount
    {
        get
        {
            if (_reward == null)
            {
                return 0;
            }
            return _reward.Quantity;
        }
    }
}
