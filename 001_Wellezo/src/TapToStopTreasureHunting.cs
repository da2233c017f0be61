/*
 * Stops treasure-hunting mode when the button action runs, unless no manager instance exists or
 * IsFtueActive reports true.
 */
using UnityEngine;

public class TapToStopTreasureHunting : SVButtonAction
{
    protected override void PerformAction()
    {
        base.PerformAction();

        TreasureHuntingManager manager = TreasureHuntingManager.Instance;
        if (manager == null)
        {
            return;
        }

        if (!TreasureHuntingManager.IsFtueActive())
        {
            manager.StopTreasureHuntingMode();
        }
    }
}
