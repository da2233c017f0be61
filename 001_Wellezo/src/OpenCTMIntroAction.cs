#region

using Object = UnityEngine.Object; // Disambiguate between C# and Unity objects

#endregion

[PreserveAttribute (AllMembers = true)]
public class OpenCTMIntroAction : SVProtoActionController
{
	public OpenCTMIntroAction (SVProtoAction data) : base(data)
	{
	}

	public override void Start()
	{
		// Offline, the action completes straight away so the script is not held up.
		if ( NetStatus.IsOnline() == false )
		{
			//ctm cannot start unless player is connected to internet
			_isComplete = true;
			return;
		}

		// During cooldown the cooldown screen opens instead of the round intro.
		if ( CatchTheMonkeyManager.Instance.IsInCooldown() == true )
		{
			CatchTheMonkeyManager.Instance.OpenCTMCoolDown();
		}
		else
		{
			var dialog = SVUIManager.Instance.OpenCustomDialog<CatchTheMonkeyRoundIntroViewModel>();
		}
		_isComplete = true;
	}
}
