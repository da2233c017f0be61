public class SocialBoostCollectSummaryCardModel
{
	public BoostConfig config;
	public SocialBoostCollectSummaryCardModel(BoostConfig inConfig)
	{
		config = inConfig;
	}
}

public class SocialBoostCollectSummaryCardViewModel : DynamicBoostConfigViewModel
{
	private SocialBoostCollectSummaryCardModel model;
	public SocialBoostCollectSummaryCardViewModel()
		: base()
	{
	}

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		if (models.Length < 1 || !(models[0] is SocialBoostCollectSummaryCardModel) && models[0] != null)
		{
			return;
		}
		// Unwraps the card model and hands only its BoostConfig to the base view model, which
		// expects a config rather than this wrapper; a null model gives the card no config.
		model = models[0] as SocialBoostCollectSummaryCardModel;
		base.Initialize(parent, model != null ? model.config : null);
	}
}
