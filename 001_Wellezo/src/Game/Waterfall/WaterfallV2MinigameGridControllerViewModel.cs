namespace Game.Waterfall
{
	/// <summary>The main screen's minigame grid: it holds the minigame cards bound under it.</summary>
	public class WaterfallV2MinigameGridControllerViewModel : ViewModelBase
	{
	}
}
