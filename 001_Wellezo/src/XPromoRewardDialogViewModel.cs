/// <summary>
/// The cross-promotion reward dialog; each reward it lists is shown and granted by an
/// XPromoRewardViewModel.
/// </summary>
public class XPromoRewardDialogViewModel : ViewModelBase
{
	/// <summary>One reward: Amount of the inventory item Item.</summary>
	public class XPromoReward
	{
		public string Item;
		public int Amount;
	}
}
