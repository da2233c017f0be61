/// <summary>
/// Controls whether the cruise HUD button is shown. It is visible only in the intro and active
/// cruise states, and never for players marked as cheaters or without a club. Until the button is
/// clicked or the main cruise dialog opens, it always shows; after that, _show decides. A
/// transition into the intro state sets _show back to true. Each change raises the Active property.
/// </summary>
public class CruiseShipHUDButtonViewModel : ViewModelBase
{
	protected const string ACTIVE_PROPERTY = "Active";

	/// <summary>
	/// Once true, Active defers to _show instead of always showing.
	/// </summary>
	protected bool _hasShownThisSession = false;
	protected bool _show = true;

	public CruiseShipHUDButtonViewModel()
	{

	}

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);

		CruiseShipManager.OnCruiseShipStateMachineTransition += CruiseShipManager_OnCruiseShipStateMachineTransition;
		CruiseShipMainViewModel.OnMainDialogOpen += CruiseShipMainViewModel_OnMainDialogOpen;
	}

	private void CruiseShipMainViewModel_OnMainDialogOpen()
	{
		_show = false;
		_hasShownThisSession = true;
		NotifyPropertyChanged(ACTIVE_PROPERTY);
	}

	private void Start()
	{
		if (!IsInitialized)
		{
			Initialize(null, null);
		}
	}

	protected override void OnDestroy()
	{
		CruiseShipManager.OnCruiseShipStateMachineTransition -= CruiseShipManager_OnCruiseShipStateMachineTransition;
		CruiseShipMainViewModel.OnMainDialogOpen -= CruiseShipMainViewModel_OnMainDialogOpen;

		base.OnDestroy();
	}

	private void CruiseShipManager_OnCruiseShipStateMachineTransition(CruiseShipContext arg1, StateMachineStateBase arg2)
	{
		if (arg2 is CruiseShipIntroState)
		{
			// Other transitions leave _show as it is but still refresh Active.
			_show = true;
		}

		NotifyPropertyChanged(ACTIVE_PROPERTY);
	}

	public bool Active
	{
		get
		{
			if(PlayerPurchaseTracker.IsMarkedAsCheater() || AllianceManager.CurrentAlliance == null)
			{
				return false;
			}
			else
			{
				var currentState = CruiseShipManager.Instance.GetState();
				if (currentState is CruiseShipIntroState || currentState is CruiseShipActiveState)
				{
					if (!_hasShownThisSession)
					{
						return true;
					}
						
					return _show;
				}
					
				return false;
			}
		}
	}

	public void OnClick()
	{
		_show = false;
		_hasShownThisSession = true;
		NotifyPropertyChanged(ACTIVE_PROPERTY);

		SVEngineNotifications.RaiseSound("sndCruiseShipSail");

		var currentState = CruiseShipManager.Instance.GetState();
		// In the intro state the click is handed to the intro state; otherwise the camera pans to
		// the ship.
		if (currentState is CruiseShipIntroState)
		{
			CruiseShipIntroState.RaiseHUDBUttonClicked();
		}
		else
		{
			CruiseShipManager.Instance.PanCameraToShip();
		}
	}
}
