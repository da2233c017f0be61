using UnityEngine;

/// <summary>
/// The speed seed feature's introduction, which a player sees once: the flag it sets when shown
/// is kept with the player's flags.
/// </summary>
public class SpeedSeedIntroDialog : MonoBehaviour
{
	public const string SeenFlag = "SeenSpeedSeedIntro";

	/// <summary>Whether the player has yet to see the introduction.</summary>
	public static bool IsEligible()
	{
		return InventoryHelper.GetFlag(SeenFlag) == 0;
	}

	private void Start()
	{
		InventoryHelper.SetFlag(SeenFlag, 1);
	}
}
