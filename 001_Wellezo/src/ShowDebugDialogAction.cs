/*
 * A proto action that opens a generic dialog showing param1 and finishes when that dialog's button
 * is clicked.
 */
using UnityEngine;
using ProtoBuf;

[PreserveAttribute(AllMembers = true)]
public class ShowDebugDialogAction : SVProtoActionController {
  public string debugMessage;

  //------------------------------------------------------------------
  public ShowDebugDialogAction(SVProtoAction data) : base(data) {
    debugMessage = data.param1;
  }

  //------------------------------------------------------------------
  public override void Start() {

    // Both callbacks are onButtonClick, so either of them completes the action.
    SVGenericDialog.Open(string.Empty, debugMessage, "Yes!", onButtonClick, onButtonClick);
  }

  //------------------------------------------------------------------
  private void onButtonClick() {
    // Setting this flag marks the action as finished.
    _isComplete = true;
  }
}
