/*
 * Searches the open dialogs for a component whose type name is param1. It sends each match
 * ShowSpeechBubble with param2 looked up in the Quest localization table, or HideSpeechBubble when
 * param2 is empty. The constructor runs Update once, so a dialog that is already open is handled
 * at once; otherwise each later Update retries until a match is found.
 */
using UnityEngine;

using Legacy.Wellezo.Dravalin.ZLocalization;

[System.Reflection.Obfuscation(Exclude = true)]
[UnityEngine.Scripting.Preserve(AllMembers = true)]
public class DialogSpeechBubbleAction : SVProtoActionController
{
	public string dialogName;
	public string locKey;
	
	public DialogSpeechBubbleAction(SVProtoAction data) : base(data)
	{
		this.dialogName = data.param1;
		this.locKey = data.param2;
		Update ();
	}
	
	public override void Update()
	{
		var dialogs = SVUIManager.Instance.GetOpenDialogs ();
		foreach (var d in dialogs)
		{
			var dialog = d.GetComponent (this.dialogName);
			if (dialog != null)
			{
				if (locKey != string.Empty)
					dialog.SendMessage ("ShowSpeechBubble", ZLoc.T ("Quest", this.locKey, null));
				else
					dialog.SendMessage ("HideSpeechBubble");
				this._isComplete = true;
			}
		}
	}
}
