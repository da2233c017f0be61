/*
 * Handles the cruise intro message-of-the-day panel: okay starts the cruise FTUE and close
 * dismisses the panel.
 */
using UnityEngine;

public class CruiseShipIntroMotdViewModel : ViewModelBase, IMotdData
{
	public CruiseShipIntroMotdViewModel()
	{}

	public ProtoMotd MotdData { get; set; }
	
	public MotdMainDialog MotdMainDialog { get; set; }

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
	}
	
	public void Awake()
	{
		Initialize(null);
	}
		
	void OnCloseClick()
	{
		ClosePanel();
	}

	public void OnOkayClick()
	{
		CruiseShipIntroFTUEState.RaiseStartFtue();

		// The panel closes here only if the state did not become the intro FTUE state after the
		// start was raised.
		if (!(CruiseShipManager.Instance.GetState() is CruiseShipIntroFTUEState))
		{
			ClosePanel();
		}
	}

	public void ClosePanel()
	{
		// Closes the hosting MOTD dialog when one is set, otherwise this object.
		if (MotdMainDialog != null)
		{
			SVUIManager.Instance.CloseDialog(MotdMainDialog.gameObject);
		}
		else
		{
			SVUIManager.Instance.CloseDialog(gameObject);
		}
	}
}
