/*
 * A reward cell for cruise rewards that doubles the "happiness" item's amount while the cruise
 * boost is active, and uses that amount when it spawns the reward's flying doober.
 */
using UnityEngine;

public class CruiseItemRewardCellViewModel : ItemRewardCellViewModel
{
	private bool _isCruiseBoostActive = default(bool);

	public CruiseItemRewardCellViewModel() : base()
	{
	}

	override public void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);

		// The boost state is read once here and cached, so RewardAmountBoosted ignores any later
		// change until Initialize runs again.
		_isCruiseBoostActive = CruiseShipManager.Instance.IsCruiseBoostActive();
	}
	
	public int RewardAmountBoosted
	{
		get 
		{ 
			// Only "happiness" is doubled. For example, 15 happiness with the boost active gives
			// 30, while 15 of any other item stays 15.
			if (_isCruiseBoostActive && _reward.ItemId == "happiness")
			{
				return _reward.Quantity * 2;
			}
			return _reward.Quantity;
		}
	}

	public override void DropDoober(bool grant = false, bool unwrapPrizebox = false, bool destinationIsHud = false)
	{
		// Non-prize-box rewards, and prize boxes that are not being unwrapped, get a locally built
		// doober. Unwrapping a prize box goes through DooberWithoutGrant instead.
		if (!_reward.IsPrizeBox || unwrapPrizebox == false)
		{
			GameObject doober = SVUIManager.Instance.CreateDooberForResource(_reward.ItemId, RewardAmountBoosted, transform.position, 0f, _reward.WasBoosted);

			if (doober != null)
			{
				SVDoober d = doober.GetComponent<SVDoober>();
				if (d != null)
				{
					d.transform.position = new Vector3(transform.position.x, transform.position.y, SVUIManager.DOOBER_GLOBAL_Z_DEPTH);
					d.customSize = transform.localScale.x;
					d.PauseTime = 1f;
					d.DisperseOnMap = false;
					d.TextColor = new Color(0, 0, 0);
					// The grant flag is inverted here, so grant=false spawns a doober that does
					// not grant the reward.
					d.disableGrant = !grant;
					d.DestinationIsHud = false; // This stretches the Doober, we need an image that doesn't when we use it.
				}
			}
		}
		else
		{
			_reward.DooberWithoutGrant(transform.position, 0, true); // This stretches the Doober, we need an image that doesn't when we use it.
		}
	}
}
