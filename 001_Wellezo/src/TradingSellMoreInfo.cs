/*
 * Runs an info panel about extra trading slots whose BoxCollider acts as an input gate. Awake
 * closes the gate, OnOpen opens it, and both close paths shut it again. Start wires the OK button
 * to HandleButton and fills two labels with the slot rental duration. Each path raises a tracking
 * notification ("view", "click" or "close"), and both close paths invoke OnClose.
 */
using UnityEngine;
using System;
using Legacy.Wellezo.Dravalin.ZLocalization;

/// <summary>
/// 	When pressed, closes panel in parent object.
/// </summary>
public class TradingSellMoreInfo : MonoBehaviour
{
	public UILabel BodyLabel;
	public UILabel RightPanelLabel;
	public UILabel ButtonLabel;
	public SVButtonCallDelegate OkButton;
	public System.Action OnClose;
	
	/// <summary>
	/// Disabling the collider at startup keeps the panel from taking clicks until OnOpen turns it
	/// back on.
	/// </summary>
	void Awake()
	{
		BoxCollider ComponentBoxCollider = gameObject.GetComponent<BoxCollider>();
		if (ComponentBoxCollider != null)
		{
			ComponentBoxCollider.enabled = false;
		}		
	}
	
	void Start()
	{
		OkButton.OnActivateMethod = delegate(SVButtonCallDelegate dispatchingCompnent){
			HandleButton();
		};
		
		// The setting is read once and cast to int, so these labels are not refreshed if it
		// changes after Start.
		int slotDurationDays = (int)SVProtoDatabase.GetSetting("SeafaringSlotRentalDurationDays");
		
		if (BodyLabel != null)
		{
			BodyLabel.text = ZLoc.T2("Dialogs", "ExtraSlotsInfoGuide_Body", "days", slotDurationDays);
		}
		
		if (RightPanelLabel != null)
		{
			RightPanelLabel.text = ZLoc.T2("Dialogs", "ExtraSlotsInfoGuide_RightPanel", "days", slotDurationDays);
		}
	}
	
	public void OnOpen()
	{
		if (ButtonLabel != null)
		{
			// The ExtraSlotFTUE flag is read on every open, so the button text follows its current
			// value.
			ButtonLabel.text = ZLoc.T2("Dialogs", SeafarerManager.ExtraSlotFTUE ? "ExtraSlotsInfoGuide_ButtonFree" : "ExtraSlotsInfoGuide_ButtonOK");
		}
		
		// Track impression for more info view
		SVGameNotifications.RaiseTradingExtraSlotsMoreInfo("view");
		
		BoxCollider ComponentBoxCollider = gameObject.GetComponent<BoxCollider>();
		if (ComponentBoxCollider != null)
		{
			ComponentBoxCollider.enabled = true;
		}
	}

	private void HandleButton()
	{
		// Track click on ok button
		SVGameNotifications.RaiseTradingExtraSlotsMoreInfo("click");
		
		BoxCollider ComponentBoxCollider = gameObject.GetComponent<BoxCollider>();
		if (ComponentBoxCollider != null)
		{
			ComponentBoxCollider.enabled = false;
		}

		if (OnClose != null)
		{
			OnClose();
		}
	}

	/// <summary>
	/// This does the same as HandleButton except that it tracks "close" instead of "click". Nothing
	/// in this class calls it.
	/// </summary>
	private void OnClick()
	{
		// Track click on close button
		SVGameNotifications.RaiseTradingExtraSlotsMoreInfo("close");
		
		BoxCollider ComponentBoxCollider = gameObject.GetComponent<BoxCollider>();
		if (ComponentBoxCollider != null)
		{
			ComponentBoxCollider.enabled = false;
		}

		if (OnClose != null)
		{
			OnClose();
		}
	}
}
