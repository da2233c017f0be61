/*
 * Opens a localized generic dialog from the body and button keys and stays incomplete until the
 * dialog calls back.
 */
using System;

[PreserveAttribute(AllMembers = true)]
public class ShowBasicDialogAction : SVProtoActionController
{
    public string bodyLocKey;
    public string buttonLocKey;

    public ShowBasicDialogAction(SVProtoAction data) : base(data)
    {
        bodyLocKey = data.param1;
        buttonLocKey = data.param2;
    }

    public override void Start()
    {
        // The same callback fills both callback slots, so either one completes the action.
        SVGenericDialog.OpenLocalized(null, bodyLocKey, buttonLocKey, (Action)onButtonClick, (Action)onButtonClick);
	}

    void onButtonClick()
    {
        _isComplete = true;
    }
}
