/*
 * Hides and later reshows the scene object named TreasureChest. HideTreasureChest stores the
 * object in the static chest field before deactivating it. ShowTreasureChest reuses that stored
 * reference, falls back to a name lookup, reactivates the object and clears the field. If the
 * object is missing, it is logged and the action returns without setting _isComplete.
 */
using UnityEngine;

[System.Reflection.Obfuscation(Exclude = true)]
[UnityEngine.Scripting.Preserve(AllMembers = true)]
public class ShowTreasureChest : SVProtoActionController
{
	public ShowTreasureChest (SVProtoAction data) : base (data)
	{
	}

	public override void Start ()
	{
		var treasureChest = HideTreasureChest.chest != null ? HideTreasureChest.chest : GameActionUtils.FindObjectByName ("TreasureChest");
		if (treasureChest != null) {
			treasureChest.SetActive (true);
			HideTreasureChest.chest = null;
		} else {
			// The field is cleared on both paths, so no reference carries over past a Show.
			HideTreasureChest.chest = null;
			GameProtoActions.LogError ("ShowTreasureChest could not find target game object: TreasureChest");
			return;
		}
		_isComplete = true;
	}
}

[System.Reflection.Obfuscation(Exclude = true)]
[UnityEngine.Scripting.Preserve(AllMembers = true)]
public class HideTreasureChest : SVProtoActionController
{
	public static GameObject chest;

	public HideTreasureChest (SVProtoAction data) : base (data)
	{
	}

	public override void Start ()
	{
		var treasureChest = GameActionUtils.FindObjectByName ("TreasureChest");
		if (treasureChest != null) {
			chest = treasureChest;
			treasureChest.SetActive (false);
		} else {
			GameProtoActions.LogError ("HideTreasureChest could not find target game object: TreasureChest");
			return;
		}
		_isComplete = true;
	}
}
