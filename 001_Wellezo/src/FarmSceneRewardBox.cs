using UnityEngine;
using Legacy.Wellezo.Dravalin.ZLocalization;

public class FarmSceneRewardBox : MonoBehaviour
{
	public GameObject				TooltipPrefab;	// setable from the inspector
	public bool 					DisableTooltip = false;
	private SVTooltip 				_tooltip;
	public Vector3 					TooltipOffset = new Vector3(-0.39f,-0.29f,0);

	private void Start() 
	{
		// add collider if the no collider exists
		if (gameObject.GetComponent<BoxCollider>() == null)
		{
			// Only added when none exists, so a collider set up in the inspector keeps its own
			// size and center.
			BoxCollider boxCollider = gameObject.AddComponent<BoxCollider>();
			boxCollider.center = new Vector3(-.5f, 0, 0);
			
		}
		
		if(TooltipPrefab == null)
		{
			// Fallback when the inspector field is empty; if this load also returns null, OnPress
			// shows nothing.
			TooltipPrefab = SVAssetManager.Load<GameObject>("UIPrefabFolder/CenterArrowTooltip");
		}
	}

	void OnDestroy()
	{
		if (null != _tooltip) { 
			// Hides the last tooltip this box opened so it does not outlive the box.
			_tooltip.Hide();
			_tooltip = null;
		}	
	}

	private void OnPress(bool pressed)
	{			
		// Only the press-down call opens a tooltip; the release call, with pressed false, does
		// nothing.
		if (!DisableTooltip && pressed && TooltipPrefab != null)
		{	
			string tooltipMessage = ZLoc.T("Dialogs", "Adventure_RewardBox", null);
			_tooltip = SVTooltip.AddTooltip(this.gameObject, TooltipPrefab, tooltipMessage);		
			_tooltip.offset = TooltipOffset; 				
		}		
	}
}
