/// <summary>
/// The view model of a card that shows a configured boost; its model is the BoostConfig.
/// </summary>
public class DynamicBoostConfigViewModel : ViewModelBase
{
	protected BoostConfig _config;

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		_config = models.Length > 0 ? models[0] as BoostConfig : null;
	}
}
