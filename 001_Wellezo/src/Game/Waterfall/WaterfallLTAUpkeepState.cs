using Solid;

namespace Game.Waterfall
{
	/// <summary>
	/// The upkeep stage after the building: tokens fill the upkeep target, which activates the boost again.
	/// </summary>
	public class WaterfallLTAUpkeepState : CommonStateBase<WaterfallManager>
	{
		protected override void DoEntering()
		{
			if (_context.CurrentUpkeepProgress == null)
			{
				_context.CurrentUpkeepProgress = new WaterfallLTAUpkeep(_context);
			}
			SVGameManager.RequestSaveUserBlob();
		}

		protected override void DoExiting()
		{
		}
	}
}
