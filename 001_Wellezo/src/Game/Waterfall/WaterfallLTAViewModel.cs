namespace Game.Waterfall
{
	/// <summary>
	/// The waterfall's object on the board: shows whether a reached milestone waits to be claimed,
	/// and claims it.
	/// </summary>
	public class WaterfallLTAViewModel : ViewModelBase
	{
		public bool IsPendingReadyToClaimMilestone
		{
			get
			{
				WaterfallLTA lta = WaterfallManager.Instance.CurrentLTAProgress;
				return lta != null && lta.NumMilestones > 0 && lta.IsPendingReadyToClaimMilestone;
			}
		}

		/// <summary>Claims the milestones that are ready, once each.</summary>
		public void ClaimReadyToClaimMilestone()
		{
			if (!IsPendingReadyToClaimMilestone)
			{
				return;
			}
			WaterfallLTA lta = WaterfallManager.Instance.CurrentLTAProgress;
			StatManager.Instance.TrackCount("claim_milestone", null, "waterfall", lta.CurrentLTAName, "milestone_" + lta.CurrentMilestone, "building_stage", 1L);
			lta.UpdateMilestoneClaimState(LTAMilestoneClaimStates.Claimed);
			NotifyPropertyChanged("IsPendingReadyToClaimMilestone");
		}
	}
}
