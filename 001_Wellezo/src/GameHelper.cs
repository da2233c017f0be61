using System.Collections;
using UnityEngine;

/// <summary>
/// Small helpers the game's views share: the platform's id in setting names, objects turned on
/// after a delay, and animations put back to their first frame.
/// </summary>
public static class GameHelper
{
	/// <summary>The platform, as the names of per-platform settings end ("Android", "IOS", "PC").</summary>
	public static string PlatformId
	{
		get
		{
			switch (Application.platform)
			{
				case RuntimePlatform.Android: return "Android";
				case RuntimePlatform.IPhonePlayer: return "IOS";
				default: return "PC";
			}
		}
	}

	public static IEnumerator DelayedSetActive(GameObject target, bool active, float delay)
	{
		yield return new WaitForSeconds(delay);
		if (target != null)
		{
			target.SetActive(active);
		}
	}

	/// <summary>Stops the animation and puts each of its states back to its start.</summary>
	public static void ResetAnimation(Animation animation)
	{
		if (animation == null)
		{
			return;
		}
		foreach (AnimationState state in animation)
		{
			state.time = 0f;
			state.normalizedTime = 0f;
		}
		animation.Stop();
	}
}
