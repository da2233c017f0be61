/*
 * Handles taps on the Waterfall object on the game board. Visit mode and non-tap gestures are
 * ignored. A tap walks an ordered chain of checks: experiment, feature, unlock level,
 * connectivity, active state, then availability. The first check that matches shows a locked
 * dialog or toaster, claims a milestone, or opens the Waterfall dialog. Returns true when the tap
 * was handled.
 */
namespace Game.Waterfall {
	using Wellezo.Core.Util;

	using Wellezo.Dravalin;



	//-----------------------------------------------------------------------------

	/**
	 * Touch behavior for the waterfall LTA object on the game board
	 *
	 * @class WaterfallLTATouchBehavior
	 */
	public class WaterfallLTATouchBehavior : SVTouchBehavior
	{
		private WaterfallLTAViewModel _WaterfallLTAViewModel;

		private void Start ()
		{
			_WaterfallLTAViewModel = GetComponent<WaterfallLTAViewModel>();
		}

		public override bool OnTouch(SVGestureEvent gesture) 
		{
			// In visit mode every gesture returns false before any check runs.
			if (SVGameManager.VisitMode)
				return false;

			if (gesture is SVTapEvent)
			{	
				string strFeatureName = "Lagoon";
				string strLockedTitleKey = string.Format("{0}_Ruin_Level_Locked", strFeatureName);
				string strLockedDescriptionKey = string.Empty;
				string strLockedDescriptionDetailsKey = string.Format("{0}_Ruin_Level_Locked_Description", strFeatureName);
				// This level is passed to every locked dialog, including the holdout and
				// downloading ones.
				int unlockLevel = WaterfallManager.Instance.GetFeatureUnlockLevel();

				// Order matters: the first matching branch decides what the player sees, so the
				// experiment check hides the feature, level and connectivity results.
				if(!WaterfallManager.IsExperimentOn)//check if experiment is on
				{
					GenericLockedPanel.SpawnGenericLockedDialog(unlockLevel, strLockedTitleKey, string.Empty, null, GenericLockedPanel.IconType.WaterfallHoldout, isSocial: false, autoFocus: false);
				}
				else if(!WaterfallManager.IsFeatureOn())
				{
					GenericLockedPanel.SpawnGenericLockedDialog(unlockLevel, strLockedTitleKey, string.Empty, null, GenericLockedPanel.IconType.WaterfallDlcDownloading, isSocial: false, autoFocus: false);
				}
				else if (WaterfallManager.Instance.GetFeatureUnlockLevel() > SVLevelManager.Instance.Level)
				{
					GenericLockedPanel.SpawnGenericLockedDialog(unlockLevel, strLockedTitleKey, strLockedDescriptionKey, null, GenericLockedPanel.IconType.WaterfallLocked, isSocial: false, autoFocus: false);
				}
				else if (!SocialManager.FastConnectivityCheck() && !FTUEManager.IsFTUEActive())
				{
					// Reached only when the connectivity check fails and no FTUE is active; during
					// an FTUE an offline tap moves on to the later branches.
					ToasterHelper.ShowMDSToaster(5);
				}
				else if (WaterfallManager.Instance.IsActive)
				{
					// A ready-to-claim milestone is claimed straight from the tap, with no dialog
					// and no hud click tracked.
					if (_WaterfallLTAViewModel.IsPendingReadyToClaimMilestone)
					{
						_WaterfallLTAViewModel.ClaimReadyToClaimMilestone();
					}
					else
					{
						WaterfallManager.Instance.ShowAppropriateDialog();
						StatManager.Instance.TrackCount("hud", "click", "waterfall", "game_board", 1);
					}
				}
				else if (!WaterfallManager.Instance.IsAvailable || (WaterfallManager.Instance.Machine.CurrentState != null && WaterfallManager.Instance.Machine.CurrentState is WaterfallNotStartedState))
				{
					GenericLockedPanel.SpawnGenericLockedDialog(unlockLevel, strLockedTitleKey, strLockedDescriptionKey, null, GenericLockedPanel.IconType.WaterfallNotActive, isSocial: false, autoFocus: false);
				}
				else
				{
					// Reached only when the feature is on, unlocked and reachable but neither
					// active nor blocked; the tap is left unhandled.
					return false;
				}

				return true;
			}

			return false;
		}
	}	// class WaterfallLTATouchBehaviour
}	// namespace Game.Waterfall
