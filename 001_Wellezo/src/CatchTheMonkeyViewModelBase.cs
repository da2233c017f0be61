/// <summary>The base of the catch-the-monkey screens: they read the round under way as their context.</summary>
public class CatchTheMonkeyViewModelBase : ViewModelBase
{
	protected CatchTheMonkeyContext _context;

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		_context = CatchTheMonkeyManager.Instance.MyContext;
	}
}
