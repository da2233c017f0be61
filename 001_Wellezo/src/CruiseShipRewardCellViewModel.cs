using System;

/// <summary>
/// A milestone reward of the cruise's rewards dialog: when its doober flies it tells the dialog,
/// which closes once every earned reward has flown.
/// </summary>
public class CruiseShipRewardCellViewModel : ItemRewardCellViewModel
{
	public static event Action RewardDoobered;

	public override void DropDoober(bool grant = false, bool unwrapPrizebox = false, bool destinationIsHud = false)
	{
		base.DropDoober(grant, unwrapPrizebox, destinationIsHud);
		if (RewardDoobered != null)
		{
			RewardDoobered();
		}
	}
}
