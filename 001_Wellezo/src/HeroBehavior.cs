using UnityEngine;

/// <summary>
/// A hero on the farm: its id, the visual (the model that walks and animates), and its expiration
/// time on the server's clock (0 for none), until which it is shown.
/// </summary>
public class HeroBehavior : MonoBehaviour
{
	public string HeroId;
	public GameObject Visual;

	/// <summary>The id of the place the hero is at (a point of interest), or null.</summary>
	public string Location;

	public long ExpirationTime { get; set; }

	/// <summary>Shows the hero while it has not expired.</summary>
	public void RefreshDynamicFields()
	{
		gameObject.SetActive(ExpirationTime <= 0 || NetStatus.GetServerAuthoritativeTime(HeroId) < ExpirationTime);
	}

	/// <summary>Stands the hero on its spot at its location: the first of the location's farm hand spots not taken by a hero before it.</summary>
	public void Reposition()
	{
		RuinBehavior location = HeroManager.Instance.GetLocation(Location);
		if (location == null || location.FarmHand_Positions == null)
		{
			return;
		}
		int index = HeroManager.Instance.GetHeroesAtLocation(Location).IndexOf(HeroId);
		if (index >= 0 && index < location.FarmHand_Positions.Length)
		{
			transform.position = location.FarmHand_Positions[index].transform.position;
		}
	}
}
