/*
 * Hides this object while the market is open and shows it again when the market closes. An
 * attached ToggleActivateByResource can veto both changes. Handlers are subscribed in Start and
 * removed in OnDestroy.
 */
using UnityEngine;

public class GameSettingsButton : MonoBehaviour
{
	private ToggleActivateByResource activateByResource;
	
	bool CanManipulate
	{
		get 
		{ 
			// With no ToggleActivateByResource component, the button is always manipulable.
			return activateByResource == null || activateByResource.ShouldBeActive; 
		}
	}
	
	void Start()
	{
		activateByResource = GetComponent<ToggleActivateByResource>();
		
		SVGameNotifications.MarketOpen	+= OnMarketOpen;
		SVGameNotifications.MarketClose	+= OnMarketClose;	
	}

	void OnDestroy()
	{
		// Unsubscribing keeps the static events from calling a destroyed object.
		SVGameNotifications.MarketOpen	-= OnMarketOpen;
		SVGameNotifications.MarketClose	-= OnMarketClose;
	}
	
	// The market has opened
	void OnMarketOpen(string categoryId, int categoryItemCount)
	{
		if ( CanManipulate )
		{
			NGUITools.SetActive(gameObject, false);
		}
	}
		
	void OnMarketClose()
	{
		if ( CanManipulate )
		{
			NGUITools.SetActive(gameObject, true);
			
			// Any attached collider is re-enabled on reshow.
			Collider col = GetComponent<Collider>();
			if(col != null) col.enabled = true;	
		}
	}
}
