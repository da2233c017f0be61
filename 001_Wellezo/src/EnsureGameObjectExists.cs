/// <summary>
/// Waits until a named scene object can be found. Each Update runs the base update, looks the
/// object up by name, and completes once the lookup returns non-null.
/// </summary>
[PreserveAttribute(AllMembers = true)]
public class EnsureGameObjectExists : SVProtoActionController
{
	public string target;
	
    public EnsureGameObjectExists(SVProtoAction data) : base(data)
    {	
    	target = data.param1;
    }
	
	public override void Update()
	{
		base.Update();
		
		UnityEngine.GameObject bitToDisable = GameActionUtils.FindObjectByName(target);
		
		if (bitToDisable != null)
		{
			_isComplete = true;
		}
	}
}
