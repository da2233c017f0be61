using System;

/// <summary>The cruise's main dialog: opening it is told to the HUD button, which then hides.</summary>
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
