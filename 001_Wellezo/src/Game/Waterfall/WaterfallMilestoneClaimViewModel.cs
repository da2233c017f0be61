namespace Game.Waterfall
{
	/// <summary>
	/// The dialog in which a reached LTA milestone is claimed: its claim button claims the reached
	/// milestones once, and the waterfall's screen opens again.
	/// </summary>
	public class WaterfallMilestoneClaimViewModel : ViewModelBase
	{
		private void Awake()
		{
			Initialize(null);
		}

		public bool IsPendingUnclaimedMilestone
		{
			get
			{
				WaterfallLTA lta = WaterfallManager.Instance.CurrentLTAProgress;
				return lta != null && lta.NumMilestones > 0 && lta.IsPendingUnclaimedMilestone;
			}
		}

		public void OnClaimClicked()
		{
			if (!IsPendingUnclaimedMilestone)
			{
				return;
			}
			WaterfallLTA lta = WaterfallManager.Instance.CurrentLTAProgress;
			StatManager.Instance.TrackCount("claim_milestone", null, "waterfall", lta.CurrentLTAName, "milestone_" + lta.CurrentMilestone, "building_stage", 1L);
			lta.UpdateMilestoneClaimState(LTAMilestoneClaimStates.Claimed);
			SVUIManager.Instance.CloseDialog(gameObject);
			WaterfallManager.Instance.ShowAppropriateDialog();
		}
	}
}
