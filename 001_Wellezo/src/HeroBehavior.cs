using UnityEngine;

/// <summary>
/// A visiting character on the farm, shown until its expiration time on the server's clock (0 for
/// none).
/// </summary>
public class HeroBehavior : MonoBehaviour
{
	public string HeroId;

	public long ExpirationTime { get; set; }

	/// <summary>Shows the hero while it has not expired.</summary>
	public void RefreshDynamicFields()
	{
		gameObject.SetActive(ExpirationTime <= 0 || NetStatus.GetServerAuthoritativeTime(HeroId) < ExpirationTime);
	}
}
