/// <summary>
/// Base view model that keeps the cruise to display in sync with CruiseShipManager. Awake
/// initializes it, and Initialize resolves the context before listening for events. State machine
/// transitions and session starts are both handled by re-resolving the context. An excursion end
/// only re-raises properties. The cruise shown is the context's current cruise or, when there is
/// none, its last cruise. Subclasses extend RefreshProperties to announce their own properties; the
/// base only announces IsCruiseActive.
/// </summary>
public class CruiseShipFlagViewModelBase : ViewModelBase
{
	protected CruiseShipContext _context;
	protected CruiseShip _cruiseToShow;
	
	public CruiseShipFlagViewModelBase()
	{
	}
	
	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		RefreshContext();
		CruiseShipManager.OnCruiseShipStateMachineTransition += CruiseShipManager_OnCruiseShipStateMachineTransition;
		CruiseShipManager.OnCruiseShipStateMachineSessionStart += CruiseShipManager_OnCruiseShipStateMachineTransition;
		CruiseShipActiveState.ExcursionEnded += CruiseShipActiveState_ExcursionEnded;
	}

	public void Awake()
	{
		Initialize(null, null);
	}

	protected override void OnDestroy()
	{
		CruiseShipManager.OnCruiseShipStateMachineTransition -= CruiseShipManager_OnCruiseShipStateMachineTransition;
		CruiseShipManager.OnCruiseShipStateMachineSessionStart -= CruiseShipManager_OnCruiseShipStateMachineTransition;
		CruiseShipActiveState.ExcursionEnded -= CruiseShipActiveState_ExcursionEnded;
	}

	private void CruiseShipManager_OnCruiseShipStateMachineTransition(CruiseShipContext arg1, StateMachineStateBase arg2)
	{
		RefreshContext();
	}

	private void CruiseShipActiveState_ExcursionEnded()
	{
		RefreshProperties();
	}

	private void RefreshContext()
	{
		// With no manager or context, the previous _context and _cruiseToShow stay as they were,
		// but properties are still re-raised.
		if(CruiseShipManager.Instance != null&& CruiseShipManager.Instance.GetContext() != null)
		{
			_context = CruiseShipManager.Instance.GetContext();
			if(_context != null)
			{
				_cruiseToShow = _context.CurrentCruise;
				if(_cruiseToShow == null)
				{
					_cruiseToShow = _context.LastCruise;
				}
			}
		}

		RefreshProperties();
	}


	protected virtual void RefreshProperties()
	{
		NotifyPropertyChanged("IsCruiseActive");
	}

	public bool isCruiseV2Active
	{
		get
		{
			if (_cruiseToShow != null)
			{
				// The manager's V2 flag only counts when there is a cruise to show.
				return CruiseShipManager.Instance.HasStartedCruiseV2;
			}
			return false;
		}
	}
	
	public bool IsCruiseActive
	{
		get { return (_cruiseToShow != null) ? _cruiseToShow.IsActive() : false; }
	}

	public string CurrentLeagueName
	{
		get { return (_cruiseToShow != null) ? _cruiseToShow.getLeagueCategory() : null; }
	}
}
