using System;

namespace Game.Waterfall
{
	/// <summary>The dialog shown while the waterfall's boost runs: the seconds it has left.</summary>
	public class WaterfallBoostActivatedViewModel : ViewModelBase
	{
		private void Awake()
		{
			Initialize(null);
		}

		public bool IsBoostActive
		{
			get { return WaterfallManager.Instance.IsBoostActive; }
		}

		public int BoostTimeRemaining
		{
			get { return (int)Math.Max(0L, WaterfallManager.Instance.BoostEndTime - NetStatus.ServerTime); }
		}
	}
}
