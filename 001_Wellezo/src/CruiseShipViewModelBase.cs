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

	/// <summary>The club's happiness in the cruise shown.</summary>
	public virtual string GuildHappinessWithLeadingZeroes
	{
		get { return _cruiseToShow == null ? "0" : _cruiseToShow.GuildScore.ToString(); }
	}

	public bool IsCruiseActive
	{
		get { return cpf != null && cpf.CurrentCruise != null && cpf.CurrentCruise.IsActive(); }
	}

	public bool IsIntroFtueState
	{
		get { return CruiseShipManager.Instance != null && CruiseShipManager.Instance.IsIntroFtueState(); }
	}

	public bool IsIntroFtueInProgress
	{
		get { return CruiseShipManager.Instance != null && CruiseShipManager.Instance.IsIntroFtueInProgress(); }
	}

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		_cruiseToShow = cpf == null ? null : cpf.CurrentCruise ?? cpf.LastCruise;
	}
}
