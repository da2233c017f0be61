/*
 * Defines two action controllers that report completion through _isComplete. One destroys the
 * scene object whose name is held in FTUEManager.objectThatSpawned, but only when that name starts
 * with "__STP::". The other shows the first-time ToS dialog when no version has been acknowledged,
 * and completes only once that dialog closes.
 */
using UnityEngine;
using FeatureTOS;

// Due to script serialization when protobufs are loaded, must also preserve the members of these classes
[Preserve(AllMembers = true)]
public class DespawnTemporaryPrefab : SVProtoActionController
{
    const string prefix = "__STP::";

    public DespawnTemporaryPrefab(SVProtoAction data) : base(data) {}

    public override void Start ()
    {
        // For example, "__STP::Cow" destroys the object named "__STP::Cow" and then stores "Cow".
        // A bare "__STP::" stores an empty string. If no object is found, the name stays
        // unchanged.
        string name = FTUEManager.objectThatSpawned;
        if (null != name
            && name.Length >= prefix.Length
            && name.Substring(0, prefix.Length) == prefix)
        {
            GameObject tempPrefab = GameActionUtils.FindObjectByName(name);
            if (tempPrefab != null)
            {
                GameObject.Destroy(tempPrefab);

                if (name.Length == prefix.Length)
                {
                    FTUEManager.objectThatSpawned = string.Empty;
                }
                else
                {
                    FTUEManager.objectThatSpawned = name.Substring(prefix.Length);
                }
            }
        }
        
        _isComplete = true;
    }
}

[Preserve(AllMembers = true)]
public class ShowToSDialogAction : SVProtoActionController
{
    public ShowToSDialogAction(SVProtoAction data) : base(data) {}

    public override void Start ()
    {
        // When the dialog is shown, completion waits for the closing callback instead of being set
        // immediately.
        if (TOSDialog.highestAckedVersion <= 0)
        {
            TOSFirstTimeDialog dialog = TOSFirstTimeDialog.ShowToSDialog();
            dialog.OnDialogClosing += OnToSDialogClosing;
        }
        else
        {
            _isComplete = true;
        }
    }

    void OnToSDialogClosing (GameObject gameobject, bool sliding)
    {
        _isComplete = true;
    }

}
