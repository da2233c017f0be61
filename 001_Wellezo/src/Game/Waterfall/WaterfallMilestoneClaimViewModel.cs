namespace Game.Waterfall
{
	/// <summary>The dialog in which a reached LTA milestone is claimed.</summary>
	public class WaterfallMilestoneClaimViewModel : ViewModelBase
	{
	}
}
