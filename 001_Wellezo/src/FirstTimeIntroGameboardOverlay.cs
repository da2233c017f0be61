/*
 * Plays one scripted intro step over the gameboard. It fades the screen in, pans the camera
 * between two set points and starts the first audio clip. It then shows a continue arrow for a
 * while, fades the group out, raises Finished and destroys its own object.
 */
using UnityEngine;
using System.Collections;

public class FirstTimeIntroGameboardOverlay : FirstTimeIntroSequence
{
    public Vector3 CameraPanFromLocation;
    public Vector3 CameraPanToLocation; 
    public float PanDurationSeconds;
    public float FadeDurationSeconds;
    public float ShowArrowAfterSeconds;
    public float AutoClickAfterSeconds;
    public FadeGroup GroupToFade;
    public GameObject ContinueObject;

    private IEnumerator Start()
    {
        yield return StartCoroutine(TransitionIn()); // Fade new intro screen into view

        // Set and pan camera
        SVRtsCameraController.Instance.SetPosition(CameraPanFromLocation);
        SVRtsCameraController.ManualMove(CameraPanToLocation - CameraPanFromLocation, PanDurationSeconds);

        // Audio
        yield return StartCoroutine(StartAudioForIndex(0));

        // Show continue arrow
        yield return StartCoroutine(CancellableWaitForSeconds.Wait(ShowArrowAfterSeconds, "FirstTimeIntroSequence"));
        if (!_cancelled)
        {
            ContinueObject.SetActive(true);
            // This wait is measured from when the arrow appeared, so AutoClickAfterSeconds counts
            // from the start of the first wait. For example, 2 and 5 keep the arrow visible for 3
            // seconds.
            yield return StartCoroutine(CancellableWaitForSeconds.Wait(AutoClickAfterSeconds - ShowArrowAfterSeconds, "FirstTimeIntroSequence"));
            ContinueObject.SetActive(false);
        }

        // Fade out overlay
        CleanupAudio(FadeDurationSeconds);
        float time = 0.0f;
        while (time < 1.0f)
        {
            // Alpha falls linearly over FadeDurationSeconds. Time can overshoot 1 on the last
            // frame, so alpha may end slightly below zero.
            time += Time.deltaTime / FadeDurationSeconds;
            GroupToFade.Alpha = 1.0f - time;
            yield return new WaitForEndOfFrame();
        }

        yield return StartCoroutine(TransitionOut());

        if (Finished != null)
            Finished();

        Destroy(gameObject);
    }
}
