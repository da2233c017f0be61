/// <summary>
/// The base of the club dialog's panels (create, featured, my club, join): they are initialized
/// with the club dialog as their parent and refreshed by it when it shows them again.
/// </summary>
public abstract class BeachClubBaseContents : ViewModelBase
{
	/// <summary>The club dialog the panel is shown in.</summary>
	protected BeachClubDialog _parentViewModel;

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		_parentViewModel = parent as BeachClubDialog;
	}

	/// <summary>Shows the panel's contents again from the current state.</summary>
	public abstract void RefreshContents();

	/// <summary>Shows the club in the dialog's club view.</summary>
	public virtual void ViewClubInfo(AllianceInfo alliance)
	{
		_parentViewModel.ViewClubInfo(alliance);
	}
}
