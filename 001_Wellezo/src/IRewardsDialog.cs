/*
 * Defines a dialog given an icon, a 3D visual, reward counts and an optional close callback.
 */
using System;
using System.Collections.Generic;

public interface IRewardsDialog
{
    void SetRewards(string mainIcon, string visual3D, List<KeyValuePair<string, int>> rewards, Action closeCallback = null);
}
