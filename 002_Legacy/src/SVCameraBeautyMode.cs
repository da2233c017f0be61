/*
 * Moves the main camera's X rotation and field of view toward the target values over
 * _tweenSeconds, then back to the values captured when the component was enabled. It then disables
 * itself and raises the static OnFinishBeautyMode event. Enabling it again restarts the sequence
 * from the camera's current pose.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class SVCameraBeautyMode : MonoBehaviour
{
    public static event FinishBeautyModeHandler OnFinishBeautyMode;
    public delegate void FinishBeautyModeHandler();
    private float _startRotateX;
    private float _startFieldOfView;
    private float _elapsedTime;
    private bool _tweeningIn = true;

    public float _tweenSeconds = 2;
    public float _targetRotateX = 14;
    public float _targetFieldOfView = 50;

    public static void RaiseFinishBeautyMode()
    {
        if(OnFinishBeautyMode != null)
            OnFinishBeautyMode();
    }

    void OnEnable()
    {
        _tweeningIn = true;
        // Reads Camera.main, not the Camera this component requires, so the start values come from
        // whichever camera is tagged main.
        _startRotateX = Camera.main.transform.eulerAngles.x;
        _startFieldOfView = Camera.main.fieldOfView;
        _elapsedTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
        _elapsedTime += Time.deltaTime;

        // Progress is clamped to 0..1. With _tweenSeconds 2 and 1 second elapsed, progress is 0.5
        // and the FOV is halfway between start and target. LerpAngle takes the shorter way around,
        // so a move from 350 to 14 passes through 0.
        float rotationProgress = Mathf.InverseLerp(0, _tweenSeconds, _elapsedTime);
        Vector3 currentEulerAngles = Camera.main.transform.eulerAngles;

        float currentAngleY;
        float currentFOV;

        if (_tweeningIn)
        {
            currentAngleY = Mathf.LerpAngle(_startRotateX, _targetRotateX, rotationProgress);
            currentFOV = Mathf.Lerp(_startFieldOfView, _targetFieldOfView, rotationProgress);
        }
        else
        {
            currentAngleY = Mathf.LerpAngle(_targetRotateX, _startRotateX, rotationProgress);
            currentFOV = Mathf.Lerp(_targetFieldOfView, _startFieldOfView, rotationProgress);
        }
        currentEulerAngles.x = currentAngleY;
        Camera.main.transform.eulerAngles = currentEulerAngles;
        Camera.main.fieldOfView = currentFOV;

        if (_elapsedTime > _tweenSeconds)
        {
            if (_tweeningIn)
            {
                _elapsedTime = 0;
                _tweeningIn = false;
            }
            else
            {
                enabled = false;
                RaiseFinishBeautyMode();
            }
        }
    }
}
