/*
 * Shows the UI of the ruin whose name is param1. It does nothing when the name is empty or no ruin
 * matches, and the action always completes.
 */
using System;
using Object = UnityEngine.Object; // Disambiguate between C# and Unity objects

[PreserveAttribute (AllMembers = true)]
public class OpenFarmScene : SVProtoActionController
{
    public string poiName = string.Empty;

    public OpenFarmScene(SVProtoAction data) : base(data)
    {
        poiName = data.param1;
    }

    public override void Start()
    {
        if (!string.IsNullOrEmpty(poiName))
        {
            RuinBehavior rb = HeroManager.Instance.GetRuin(poiName);
            if (rb != null)
            {
                rb.ShowUI();
            }
        }
        _isComplete = true;
    }
}
