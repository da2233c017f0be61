using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A point of interest (a ruin or farm scene) on the farm that heroes go to. It holds the spots its
/// visitors stand at, the tends it shows, and opens its dialog.
/// </summary>
public class RuinBehavior : MonoBehaviour
{
	private const string DIALOG_ID = "FarmScene";

	public string RuinId;

	public GameObject[] FarmHand_Positions;

	public GameObject[] Dog_Positions;

	public GameObject[] Cat_Positions;

	public GameObject[] LimitedTime_Positions;

	public GameObject[] CollectibleAnimal_Positions;

	public GameObject DefaultTends;

	public GameObject DoneTends;

	public GameObject DooberTends;

	/// <summary>Opens the point's dialog.</summary>
	public void ShowUI()
	{
		SVUIManager.Instance.OpenDialogByName(DIALOG_ID);
	}

	/// <summary>Whether the hero is at the point, exploring it.</summary>
	public static bool IsPOIExploredByHero(string poiName, string heroName)
	{
		return HeroManager.Instance != null && HeroManager.Instance.GetHeroesAtLocation(poiName).Contains(heroName);
	}
}
