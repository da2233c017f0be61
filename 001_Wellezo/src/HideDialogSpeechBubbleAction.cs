using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object; // Disambiguate between C# and Unity objects

[PreserveAttribute(AllMembers = true)]
//Closes the speech bubble in an open dialog
public class HideDialogSpeechBubbleAction : SVProtoActionController
{
	public HideDialogSpeechBubbleAction(SVProtoAction data) : base(data)
	{
	}
	
	public override void Start()
	{
		// Hides only the first bubble found among the open dialogs, and completes whether or not
		// one was found.
		IEnumerable<SVDialog> openDialogs = SVUIManager.Instance.GetOpenDialogs();
		foreach(SVDialog dialog in openDialogs)
		{
			DialogSpeechBubble dsb = dialog.GetComponent<DialogSpeechBubble>();
			if(dsb != null)
			{
				dsb.HideSpeechBubble();
				break;
			}
		}
		_isComplete = true;
	}
}
