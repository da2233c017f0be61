/// <summary>The round's intro: the round's number and the rounds won before it.</summary>
public class CatchTheMonkeyRoundIntroViewModel : CatchTheMonkeyViewModelBase
{
	public void Awake()
	{
		Initialize(null);
	}

	public int RoundNumber
	{
		get { return CatchTheMonkeyManager.RoundNum; }
	}

	public int RoundsWon
	{
		get { return CatchTheMonkeyManager.roundsWon; }
	}
}
