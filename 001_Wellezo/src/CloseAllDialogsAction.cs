/*
 * On Start, calls SVUIManager.CloseAllDialogs and sets _isComplete in the same call; ForceComplete
 * runs the base version, then closes the dialogs again.
 */
using UnityEngine;

[System.Reflection.Obfuscation(Exclude = true)]
[UnityEngine.Scripting.Preserve(AllMembers = true)]
public class CloseAllDialogsAction : SVProtoActionController
{
	public CloseAllDialogsAction(SVProtoAction data) : base(data)
	{
	}
	
	public override void Start()
	{
		SVUIManager.Instance.CloseAllDialogs();
		this._isComplete = true;
	}
	
	public override void ForceComplete()
	{
		base.ForceComplete();
		SVUIManager.Instance.CloseAllDialogs();
	}
}
