/*
 * A MoveState that subscribes the main camera's controller as a listener and, on entry, clears
 * every toaster and ends tool interaction.
 */
using UnityEngine;

public class ScreenshotState : MoveState
{
    public static ScreenshotState Instance;

    // Use this for initialization
    private void Awake()
    {
        // Each Awake overwrites this, so the most recently awakened instance is the one shared.
        Instance = this;
    }

    public override void Setup()
    {
        AddListener(Camera.main.GetComponent<SVRtsCameraController>());
    }

    public override void OnEnterState()
    {
        base.OnEnterState();
        SVToaster.DismissAllToasters();
        ToolInteractController.Instance.EndInteractionMode();
    }
}
