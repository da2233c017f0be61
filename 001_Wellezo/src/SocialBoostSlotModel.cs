using Legacy.Wellezo.Dravalin.MarketV2Entity;

/// <summary>
/// A slot of the social boost bar: an active market boost, new until the player has read it.
/// </summary>
public class SocialBoostSlotModel
{
	public MarketV2EntityBoost item;

	public SocialBoostSlotModel()
	{
	}

	public SocialBoostSlotModel(MarketV2EntityBoost item)
	{
		this.item = item;
	}

	public virtual bool IsNew
	{
		get { return item != null && item.GetReadTime() < 0; }
	}
}
