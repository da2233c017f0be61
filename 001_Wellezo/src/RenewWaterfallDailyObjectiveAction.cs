using UnityEngine;

[PreserveAttribute (AllMembers = true)]
public class RenewWaterfallDailyObjectiveAction : SVProtoActionController
{
	// True if the waterfall manager should activate reward mode, false if not specified.
	public bool activateRewardMode;

	public RenewWaterfallDailyObjectiveAction (SVProtoAction data) : base(data)
	{
		// Defaults to false when the parameter is not given.
		activateRewardMode = this.GetBool(data.param1);
	}

	public override void Start()
	{
		if (Game.Waterfall.WaterfallManager.Instance != null)
		{
			// Skipped when no manager exists; the action completes either way.
			Game.Waterfall.WaterfallManager.Instance.RenewDailyObjective(activateRewardMode);
		}

		_isComplete = true;
	}
}
