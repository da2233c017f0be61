/*
 * Two waiting actions. WaitForObjectSpawn completes once GameObject.Find locates an active object
 * named by param1, checking at Start and on each Update. WaitForSecondsAction completes after
 * param1 seconds of accumulated frame time and can block UI touch for that span.
 */
using UnityEngine;

[System.Reflection.Obfuscation(Exclude = true)]
[UnityEngine.Scripting.Preserve(AllMembers = true)]
public class WaitForObjectSpawn : SVProtoActionController
{
	public string objectName;
	
	public WaitForObjectSpawn (SVProtoAction data) : base (data)
	{
		this.objectName = data.param1;
	}

	public override void Start()
	{
		Update();
	}

	public override void Update ()
	{
		base.Update ();
		this._isComplete = (GameObject.Find(this.objectName) != null);
	}
}

[System.Reflection.Obfuscation(Exclude = true)]
[UnityEngine.Scripting.Preserve(AllMembers = true)]
public class WaitForSecondsAction : SVProtoActionController
{
	public float duration;
	private bool _disableUITouch;
	private float elapsed;
	
	public WaitForSecondsAction(SVProtoAction data) : base(data)
	{
		this.duration = this.GetFloat(data.param1);
		this._disableUITouch = this.GetBool(data.param2);
		if (this._disableUITouch)
		{
			// Touch is disabled at construction, before Start, and is enabled again only when the
			// timer runs out in Update.
			SVUIManager.DisableUITouch();
		}
	}
	
	public override void Update()
	{
		this.elapsed += Time.deltaTime;
		// The check is strictly greater than. For example, a duration of 1.0 at 0.5 s per frame
		// needs three frames, with elapsed at 0.5, 1.0 and then 1.5.
		if (this.elapsed > this.duration)
		{
			if (this._disableUITouch)
			{
				SVUIManager.EnableUITouch();
			}
			this._isComplete = true;
		}
	}
}
