using Solid;

namespace Game.Waterfall
{
	/// <summary>
	/// The building stage: tokens fill the LTA's milestones until its target is reached and the boost is activated.
	/// </summary>
	public class WaterfallLTAConstructionState : CommonStateBase<WaterfallManager>
	{
		protected override void DoEntering()
		{
			if (_context.CurrentLTAProgress == null)
			{
				_context.CurrentLTAProgress = new WaterfallLTA(_context);
			}
			SVGameManager.RequestSaveUserBlob();
		}

		protected override void DoExiting()
		{
		}
	}
}
