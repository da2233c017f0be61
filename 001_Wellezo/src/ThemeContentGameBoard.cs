/*
 * Handles taps on the themed-event board by opening its dialog, or by showing a locked panel below
 * the unlock level.
 */
using UnityEngine;

public class ThemeContentGameBoard : OpenDialogOnTap
{
  public const int Levelunlocked = 9;

  public override bool OnTouch(SVGestureEvent gesture)
  {
    // Returning false leaves the touch unhandled in visit mode and for non-tap gestures.
    if (SVGameManager.VisitMode || gesture == null || !(gesture is SVTapEvent))
    {
      return false;
    }
    if (ThemedContentManager.Instance == null || string.IsNullOrEmpty(ThemedContentManager.GetActiveThemeId()))
    {
      return false;
    }

    // A player at level 8 gets the locked panel with ids built from the active theme id; level 9
    // or higher opens UIPrefab.
    if (SVLevelManager.Instance.Level < Levelunlocked)
    {
      string titleId = ThemedContentManager.GetActiveThemeId() + "_EventLocked_Title";
      string descriptionId = ThemedContentManager.GetActiveThemeId() + "_EventLocked_Description";
      string unlocktext = ThemedContentManager.GetActiveThemeId() + "_Generic_Level_Locked";
      GenericLockedPanel.SpawnGenericLockedDialog(Levelunlocked, titleId, unlocktext, descriptionId, GenericLockedPanel.IconType.EventWreckageLocked);
    }
    else
    {
      SVUIManager.Instance.OpenDialog(UIPrefab, -1);
    }

    return true;
  }
}
