/*
 * Opens the silo dialog on tap, raises the storage-UI and sound notifications, and plays the
 * door-open animation. It then listens for dialog-close events, and when the dialog with id
 * DIALOG_ID closes it plays the door-close animation.
 */
using UnityEngine;

public class TapOpenSilo : SVTouchBehavior {
  private const string DOOR_CLOSE_ANIMATION = "close_01";
  private const string DOOR_OPEN_ANIMATION = "open_01";
  private const string IDLE_ANIMATION = "idle_01";
  private const string DIALOG_ID = "Vault";

  public AnimationPlayer animationPlayer;

  public void Start() {
    // When no AnimationPlayer is assigned, the first one found on this object or its children is
    // used; later calls still check for null.
    if (animationPlayer == null) {
      animationPlayer = gameObject.GetComponentInChildren<AnimationPlayer>();
    }
  }

  public override bool OnTouch(SVGestureEvent gesture) {
    if (gesture is SVTapEvent) {
      SVUIManager.Instance.OpenDialogByName("Silo-New");
      SVGameNotifications.RaiseOpenStorageUI(FarmStorageType.Silo);
      SVEngineNotifications.RaiseSound("sndSiloTap");

      if (animationPlayer != null) {
        animationPlayer.CrossFade(DOOR_OPEN_ANIMATION, false, float.NegativeInfinity);
      }

      // Each tap adds this handler, which removes itself only after a DIALOG_ID close; OnDestroy
      // removes it if the object goes first.
      SVEngineNotifications.UICloseDialog += HandleDialogClosed;

      return true;
    }

    return false;
  }

  private void OnDestroy() {
    SVEngineNotifications.UICloseDialog -= HandleDialogClosed;
  }

  private void HandleDialogClosed(string dialogId) {
    // Unity's overloaded equality makes a destroyed component compare equal to null, so a late
    // event does nothing here.
    if (this == null) {
      return;
    }

    if (dialogId == DIALOG_ID) {
      if (animationPlayer != null) {
        animationPlayer.CrossFade(DOOR_CLOSE_ANIMATION, false, float.NegativeInfinity);
      }
      SVEngineNotifications.UICloseDialog -= HandleDialogClosed;
    }
  }
}
