using UnityEngine;

/// <summary>
/// Open W2E (D)ouble (L)uck (B)onus game in a mandatory, AKA blocking / isolated fashion. 
/// </summary>
public class OpenW2eDLBGameDialog : SVProtoActionController
{
    public OpenW2eDLBGameDialog(SVProtoAction data) : base(data) {}

    public override void Start ()
    {
        // When the feature is off the wheel is skipped, yet the step still completes so the
        // tutorial goes on.
        if(RewardWheelManager.FEATURE_ON)
            RewardWheelManager.Instance.OpenDLBWheelDialog();

        _isComplete = true;
    }
}
