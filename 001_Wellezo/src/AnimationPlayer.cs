using UnityEngine;

/// <summary>
/// Plays a model's clips by name on the legacy Animation component of the model. CrossFade moves
/// to a clip, from normalizedStart of its length when that lies in [0, 1], and leaves a clip that
/// is already playing alone unless restart is set; PlayInterrupt plays a clip from its start over
/// whatever is playing.
/// </summary>
public class AnimationPlayer : MonoBehaviour
{
	public void CrossFade(string animationName, bool restart, float normalizedStart = float.NegativeInfinity, float fadeLength = 0.3f)
	{
		Animation legacy = GetComponentInChildren<Animation>();
		if (legacy == null || legacy[animationName] == null || (!restart && legacy.IsPlaying(animationName)))
		{
			return;
		}
		legacy.CrossFade(animationName);
		if (normalizedStart >= 0f && normalizedStart <= 1f)
		{
			legacy[animationName].normalizedTime = normalizedStart;
		}
	}

	public void PlayInterrupt(string animationName, float fadeLength)
	{
		CrossFade(animationName, true, 0f, fadeLength);
	}
}
