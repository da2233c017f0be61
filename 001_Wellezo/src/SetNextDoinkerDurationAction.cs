/// <summary>
/// Sets the duration of the next quest-button doinker alert, optionally hides or shows the alert on
/// the HUD's QuestButton, then completes at once.
/// </summary>
[PreserveAttribute(AllMembers = true)]
public class SetNextDoinkerDurationAction : SVProtoActionController
{
	public float duration;
	public bool forceShowDoinker;
	
    public SetNextDoinkerDurationAction(SVProtoAction data) : base(data)
    {
    	duration = GetFloat(data.param1);
    	forceShowDoinker = GetBool(data.param2);
    }

    public override void Start()
    {
    	DoinkerOnAlert.NextDurationSeconds = duration;
    	
    	// A zero duration also hides the alert on the quest button now.
    	if (duration == 0)
    	{
    		UnityEngine.GameObject questButton = HUD.getHUDElementByName("QuestButton");
    		if (questButton != null)
			{
				DoinkerOnAlert doa = questButton.GetComponent<DoinkerOnAlert>();
				
				if (doa != null)
				{
					doa.HideAlert();
				}
			}
    	}

    	// Runs after the zero check, so a duration of 0 with forceShowDoinker true first hides and
    	// then shows the alert.
    	if (forceShowDoinker)
    	{
    		UnityEngine.GameObject questButton = HUD.getHUDElementByName("QuestButton");
    		
    		if (questButton != null)
    		{
    			DoinkerOnAlert doa = questButton.GetComponent<DoinkerOnAlert>();
    			
    			if (doa != null)
				{
					doa.ShowAlert();
				}
    		}
    	}
    	
		_isComplete = true;    	
    }
}
