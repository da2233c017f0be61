/*
 * Static helpers for proto actions. Log does nothing unless kVerboseLogging is set. LogError sends
 * a message prefixed with "FTUE: " to Splunk when the FTUE_Error_Splunk runtime flag allows it.
 * ToggleHUD shows or hides either the whole current HUD or named children of its HUD component.
 */
using UnityEngine;
using ProtoBuf;

public class GameProtoActions
{
  private static bool kVerboseLogging = false; //Make sure to never ship this true

  //-----------------------------------------------------------------
  public static void Log(string message)
  {
    if (kVerboseLogging)
    {
    }
  }

  public static void LogError(string message)
  {
    string errorMessage = "FTUE: " + message;

    // The flag defaults to true, so errors are logged when the flag is unset.
    if (SVZRuntime.GetOrDefault("FTUE_Error_Splunk", true))
    {
      SVDebugLog.SplunkLog(errorMessage);
    }
  }

  //Used to toggle HUD elements via the SVProtoToggleHUDVisibilityAction
  public static void ToggleHUD( bool enabled, string hudObjectNames = null )
  {
    Log("ToggleHUD attempt, hudObjectNames: " + hudObjectNames + " enabled: " + WellezoConvert.ToStringInvariant(enabled));

    // When no HUD is current, the call does nothing.
    if (SVUIManager.Instance.CurrentHud)
    {
      if (string.IsNullOrEmpty(hudObjectNames))
      {
        //toggle whole hud
        SVUIManager.Instance.CurrentHud.gameObject.SetActive(enabled);
      }
      else
      {
        //Grab a list of elements to hide or show
        HUD hud = SVUIManager.Instance.CurrentHud.GetComponent<HUD>();

        if (hud != null)
        {
          // Removing spaces first means "a, b" splits into "a" and "b".
          string[] hudToBeToggled = hudObjectNames.Replace(" ", string.Empty).Split(',');
          //Toggle each element
          foreach (string hudElement in hudToBeToggled)
          {
            Transform hudElementTransform = hud.transform.Find(hudElement);
            // Names that are not found under the HUD are skipped without error.
            if (hudElementTransform != null)
            {
              hudElementTransform.gameObject.SetActive(enabled);
              Log("ToggleHUD, hudElement: " + hudElement + " enabled: " + WellezoConvert.ToStringInvariant(enabled));
            }
          }
        }
      }
    }
  }
}
