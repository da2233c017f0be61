/// <summary>
/// The club dialog's join panel: the clubs it lists, by default or as the results of a search.
/// It lists the default clubs: no search runs from it in this build.
/// </summary>
public class BeachClubJoinContents : BeachClubBaseContents
{
	public enum ViewState
	{
		Default,
		ViewResults
	}

	private static readonly ViewState s_currentState = ViewState.Default;

	/// <summary>Whether the panel lists the default clubs or a search's results.</summary>
	public ViewState CurrentState
	{
		get { return s_currentState; }
	}

	/// <summary>The state of the join panel, which the club view goes back to.</summary>
	public static ViewState GetCurrentState()
	{
		return s_currentState;
	}

	public override void RefreshContents()
	{
		NotifyAllPropertiesChanged();
	}
}
