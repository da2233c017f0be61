using UnityEngine;

/// <summary>
/// A hero on the farm: its id, the visual (the model that walks and animates), and its expiration
/// time on the server's clock (0 for none), until which it is shown.
/// </summary>
public class HeroBehavior : MonoBehaviour
{
	public string HeroId;
	public GameObject Visual;

	public long ExpirationTime { get; set; }

	/// <summary>Shows the hero while it has not expired.</summary>
	public void RefreshDynamicFields()
	{
		gameObject.SetActive(ExpirationTime <= 0 || NetStatus.GetServerAuthoritativeTime(HeroId) < ExpirationTime);
	}
}
