/// <summary>
/// The cruise ship's screens: cpf is the cruise ship machine's context, _cruiseToShow the cruise
/// they show (the current one, or the last one when none runs).
/// </summary>
public class CruiseShipViewModelBase : ViewModelBase
{
	protected CruiseShip _cruiseToShow;

	protected CruiseShipContext cpf
	{
		get { return CruiseShipManager.Instance == null ? null : CruiseShipManager.Instance.MyContext; }
	}

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		_cruiseToShow = cpf == null ? null : cpf.CurrentCruise ?? cpf.LastCruise;
	}
}
