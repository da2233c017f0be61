/// <summary>
/// The weekly challenge's rating reward dialog: the tier the week's points reached; collecting
/// closes it and has the reward state grant the rewards.
/// </summary>
public class WeeklyChallengeEventV2_RatingRewardViewModel : ViewModelBase
{
	private WeeklyChallengeEventV2Manager.EventContext _eventContext;

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		_eventContext = models.Length == 1 ? models[0] as WeeklyChallengeEventV2Manager.EventContext : null;
	}

	public int getTierAttained
	{
		get { return _eventContext == null ? -1 : _eventContext.getTierAttained(); }
	}

	public void collect()
	{
		SVUIManager.Instance.CloseDialog(gameObject, false);
		WeeklyChallengeEventV2Manager.Instance.CollectRatingRewards();
	}
}
