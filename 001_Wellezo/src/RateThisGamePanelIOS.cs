/*
 * Once playing, the panel subscribes static handlers to a three-second tick and to dialog-close
 * events, and asks the main dialog to dismiss it on every frame.
 */
using UnityEngine;

public class RateThisGamePanelIOS : MonoBehaviour, IMotdData {
  public ProtoMotd              MotdData         { get; set; }
  public MotdMainDialog         MotdMainDialog   { get; set; }

  void Start() {
    if ( !Application.isPlaying ) {
      return;
    }
    SVGameNotifications.PeriodicUpdate3Sec += Check3Seconds;
    SVEngineNotifications.UICloseDialog += UIDialogCallback;
  }

  void Update() {
    MotdMainDialog.DismissCardNow( this );
  }

  static void UIDialogCallback( string dialogId ) {
    SVUIManager.QueuedDialog[] dialogQueue = SVUIManager.Instance.GetQueuedDialogs() as SVUIManager.QueuedDialog[];

    // Both subscriptions are removed only when no dialog is open and the queue is empty; otherwise
    // the three-second tick keeps rechecking.
    if ( !SVUIManager.Instance.AnyOpenDialogs() && dialogQueue.Length == 0 ) {
      SVEngineNotifications.UICloseDialog -= UIDialogCallback;
      SVGameNotifications.PeriodicUpdate3Sec -= Check3Seconds;
      return;
    }
  }

  static void Check3Seconds() {
    string dialogId = string.Empty;
    UIDialogCallback( dialogId );
  }
}
