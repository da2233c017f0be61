/*
 * Grantable reward that can also grant with doobers at a UI position; index defaults to 0.
 */
using Loot;
using UnityEngine;

public interface IDooberableReward : IGrantableReward, IViewableReward, IReward
{
    void GrantWithDoobers(Vector3 uiPosition, int index = 0);
}
