using Solid;

namespace Game.Waterfall
{
	/// <summary>
	/// Waits for the waterfall to be on, an LTA to be running and the player's level to reach it.
	/// </summary>
	public class WaterfallNotStartedState : CommonStateBase<WaterfallManager>
	{
		protected override void DoEntering()
		{
			SVGameManager.RequestSaveUserBlob();
		}

		protected override void DoExiting()
		{
		}
	}
}
