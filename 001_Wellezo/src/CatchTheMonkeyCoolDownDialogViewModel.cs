/// <summary>
/// The cool down between two rounds: the rounds won so far, the round that comes next and the
/// seconds until it can start; its info button shows the reward tiers.
/// </summary>
public class CatchTheMonkeyCoolDownDialogViewModel : CatchTheMonkeyViewModelBase
{
	public void Awake()
	{
		Initialize(null);
	}

	public int RoundsWon
	{
		get { return CatchTheMonkeyManager.roundsWon; }
	}

	public int NextRoundNumber
	{
		get { return CatchTheMonkeyManager.RoundNum; }
	}

	public long SecondsLeft
	{
		get { return CatchTheMonkeyManager.Instance.CoolDownSecondsLeft; }
	}

	public void onClickInfo()
	{
		CatchTheMonkeyManager.Instance.onClickInfoBtn();
	}
}
