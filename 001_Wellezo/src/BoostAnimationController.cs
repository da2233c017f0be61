using UnityEngine;

/// <summary>
/// Sits on a boost's effect; when the boost ends the effect is stopped, which removes it.
/// </summary>
public class BoostAnimationController : MonoBehaviour
{
	public void Stop()
	{
		Destroy(transform.root.gameObject);
	}
}
