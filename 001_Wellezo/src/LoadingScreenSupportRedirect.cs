/*
 * Hides the player support panel at Start and schedules it to appear after 100 seconds. When the
 * runtime-loaded event fires, the pending call is cancelled and rescheduled with a
 * platform-specific delay from runtime settings, defaulting to 100.
 */
using UnityEngine;
using Legacy.Wellezo.Dravalin.ZLocalization;

public class LoadingScreenSupportRedirect : MonoBehaviour 
{
	public GameObject PlayerSupportPanel;
	float InvokeSeconds = 100;

    void Awake()
    {
		SVZRuntime.ZRuntimeLoaded += OnZRuntimeIsLoaded;
    }

    // Use this for initialization
    void Start() {
        PlayerSupportPanel.SetActive(false);
		Invoke("ShowPlayerSupport", InvokeSeconds);
    }
	
	void ShowPlayerSupport()
	{
		if(!PlayerSupportPanel.activeSelf)
		{
        	PlayerSupportPanel.SetActive(true);
		}
	}
	
	public void OnPlayerSupportClick()
	{
		GameSettingsDialog.ShowPlayerSupportPage(false);
	}
	
	public void OnZRuntimeIsLoaded()
	{
		CancelInvoke("ShowPlayerSupport");		
		InvokeSeconds = SVZRuntime.GetOrDefault("LoginSupportInvokeSeconds" + GameHelper.PlatformId, 100);
		// The new delay counts from when the event fires, not from Start.
		Invoke("ShowPlayerSupport", InvokeSeconds);
	}

    void OnDestroy()
    {
		SVZRuntime.ZRuntimeLoaded -= OnZRuntimeIsLoaded;
    }
}
