/*
 * Sets the waterfall manager's mini-game cooldown end timestamp to 0 when a manager exists, then
 * completes.
 */
#region

using Game.Waterfall;

#endregion

[PreserveAttribute (AllMembers = true)]
public class WaterfallResetBubbleShooterCooldown : SVProtoActionController
{
	public WaterfallResetBubbleShooterCooldown (SVProtoAction data) : base(data)
	{
	}

	public override void Start ()
	{
		if (WaterfallManager.Instance != null)
		{
			WaterfallManager.Instance.MiniGameCooldownEndTimestamp = 0;
		}

		_isComplete = true;
	}
}
