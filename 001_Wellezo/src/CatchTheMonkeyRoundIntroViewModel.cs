/// <summary>
/// The round's intro: the round's number and the rounds won before it. Its map view model deals
/// the round's map as it opens; the start button opens the map's board.
/// </summary>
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

	/// <summary>Once the map has come: the intro closes and the board of the map's layout opens.</summary>
	public void StartRound()
	{
		var map = GetComponent<Game.CatchTheMonkey.CatchTheMonkeyMapViewModel>();
		if (map == null || !map.MapInitialized)
		{
			return;
		}
		string[] layouts = map.MapLayouts;
		SVUIManager.Instance.CloseDialog(gameObject);
		SVUIManager.Instance.OpenDialogByName(layouts[(int)(map.CurrentMapID % layouts.Length)]);
	}
}
