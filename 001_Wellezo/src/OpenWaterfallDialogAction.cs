/*
 * Asks the waterfall manager, if one exists, to show whichever dialog it chooses, and completes
 * either way.
 */
using UnityEngine;

[PreserveAttribute (AllMembers = true)]
public class OpenWaterfallDialogAction : SVProtoActionController
{
	public OpenWaterfallDialogAction (SVProtoAction data) : base(data)
	{
	}

	public override void Start()
	{
		if (Game.Waterfall.WaterfallManager.Instance != null)
		{
			Game.Waterfall.WaterfallManager.Instance.ShowAppropriateDialog();
		}

		_isComplete = true;
	}
}
