/*
 * Stamps each boost slot with its creation time from SVTime.CurrentUnix and reports it as new
 * until 2 units of that clock have passed.
 */
using Legacy.Wellezo.Dravalin.MarketV2Entity;

public class SocialBoostBarCellModel : SocialBoostSlotModel
{
	public long creationTime;

	public SocialBoostBarCellModel()
	{
		creationTime = SVTime.CurrentUnix();
	}

	public SocialBoostBarCellModel(MarketV2EntityBoost item)
		: base(item)
	{
		creationTime = SVTime.CurrentUnix();
	}

	public override bool IsNew
	{
		get { return SVTime.CurrentUnix() - creationTime < 2; }
	}
}
