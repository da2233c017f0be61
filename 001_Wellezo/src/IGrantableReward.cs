/*
 * Reward granted through Grant, which returns a bool; allowMaxOverflow defaults to false.
 */
using UnityEngine;

public interface IGrantableReward : IViewableReward, IReward
{
    bool Grant(bool allowMaxOverflow = false);
}
