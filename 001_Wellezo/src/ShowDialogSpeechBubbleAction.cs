/*
 * Sets localized text, given by a key and a package, on the speech bubble of the first open dialog
 * that has one. The action completes even if no dialog has a bubble.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object; // Disambiguate between C# and Unity objects

[PreserveAttribute(AllMembers = true)]
//Displays a speech bubble in an open dialog
public class ShowDialogSpeechBubbleAction : SVProtoActionController
{
	public string locKey;
	public string locPackage;
	
	public ShowDialogSpeechBubbleAction(SVProtoAction data) : base(data)
	{
		locKey = data.param1;
		locPackage = data.param2;
	}
	
	public override void Start()
	{
		IEnumerable<SVDialog> openDialogs = SVUIManager.Instance.GetOpenDialogs();
		foreach(SVDialog dialog in openDialogs)
		{
			DialogSpeechBubble dsb = dialog.GetComponent<DialogSpeechBubble>();
			if(dsb != null)
			{
				dsb.SetSpeechBubbleText(locKey, locPackage);
				// Only the first match, in GetOpenDialogs order, is updated.
				break;
			}
		}
		_isComplete = true;
	}
}
