using System;

/// <summary>
/// The cruise's main dialog: opening it is told to the HUD button, which then hides. Its panels
/// (the club goal, the excursion, the order board and panel) show the cruise with it.
/// </summary>
public class CruiseShipMainViewModel : CruiseShipViewModelBase
{
	public static event Action OnMainDialogOpen;

	public void Awake()
	{
		Initialize(null, null);
	}

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		foreach (ViewModelBase panel in GetComponentsInChildren<ViewModelBase>(true))
		{
			if (panel != this && !panel.IsInitialized)
			{
				panel.Initialize(this);
			}
		}
		if (OnMainDialogOpen != null)
		{
			OnMainDialogOpen();
		}
	}

	/// <summary>Whether the excursion tab (the visitors and their orders) is the one shown.</summary>
	public bool ShowExcursionTab { get; private set; }

	public void OpenExcursionTab()
	{
		ShowExcursionTab = true;
		NotifyPropertyChanged("ShowExcursionTab");
	}
}
