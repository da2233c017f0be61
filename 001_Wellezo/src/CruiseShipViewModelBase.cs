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
	public int GetGuildHappiness
	{
		get { return _cruiseToShow == null ? 0 : (int)_cruiseToShow.GuildScore; }
	}

	public virtual string GuildHappinessWithLeadingZeroes
	{
		get { return GetGuildHappiness.ToString(); }
	}

	public int GetGuildHappinessGoal
	{
		get { return _cruiseToShow == null ? 0 : _cruiseToShow.Goal; }
	}

	/// <summary>The club's happiness as a share of its goal, 0 to 1.</summary>
	public float GuildProgress
	{
		get { return GetGuildHappinessGoal <= 0 ? 0f : UnityEngine.Mathf.Min(1f, (float)GetGuildHappiness / GetGuildHappinessGoal); }
	}

	/// <summary>The happiness the player gave the club in the cruise shown.</summary>
	public int GetPlayerHappiness
	{
		get { return _cruiseToShow == null || _cruiseToShow.MyContribution == null ? 0 : (int)_cruiseToShow.MyContribution.Score; }
	}

	/// <summary>Whether the player filled the cruise's personal goal of orders.</summary>
	public bool IsPlayerGoalMet
	{
		get { return _cruiseToShow != null && _cruiseToShow.CompletedCount >= _cruiseToShow.PersonalGoal; }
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
