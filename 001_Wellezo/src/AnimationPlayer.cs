using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays a model's clips by name on the legacy Animation component of the model. CrossFade moves
/// to a clip, from normalizedStart of its length when that lies in [0, 1], and leaves a clip that
/// is already playing alone unless restart is set; PlayInterrupt plays a clip from its start over
/// whatever is playing. Given callbacks, a clip that plays out its length calls onComplete, and one
/// that another clip replaces first calls onInterrupted.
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

	public void CrossFade(string animationName, bool restart, float normalizedStart, float fadeLength, Action onComplete, Action onInterrupted)
	{
		CrossFade(animationName, restart, normalizedStart, fadeLength);
		Animation legacy = GetComponentInChildren<Animation>();
		if ((onComplete != null || onInterrupted != null) && legacy != null && legacy.IsPlaying(animationName))
		{
			StartCoroutine(CallWhenDone(legacy, animationName, onComplete, onInterrupted));
		}
	}

	private IEnumerator CallWhenDone(Animation legacy, string animationName, Action onComplete, Action onInterrupted)
	{
		for (float left = legacy[animationName].length; left > 0f; left -= Time.deltaTime)
		{
			yield return null;
			if (!legacy.IsPlaying(animationName))
			{
				onInterrupted?.Invoke();
				yield break;
			}
		}
		onComplete?.Invoke();
	}

	/// <summary>Plays the clip at once (no fade), with the callbacks of CrossFade.</summary>
	public void Play(string animationName, bool restart, float normalizedStart, Action onComplete, Action onInterrupted)
	{
		CrossFade(animationName, restart, normalizedStart, 0f, onComplete, onInterrupted);
	}

	/// <summary>Stops the clips; with resetToStart the stopped clips go back to their first frame.</summary>
	public void Stop(bool resetToStart)
	{
		Animation legacy = GetComponentInChildren<Animation>();
		if (legacy == null)
		{
			return;
		}
		foreach (AnimationState state in legacy)
		{
			if (resetToStart && state.enabled)
			{
				state.time = 0f;
			}
		}
		legacy.Stop();
	}

	public void PlayInterrupt(string animationName, float fadeLength)
	{
		CrossFade(animationName, true, 0f, fadeLength);
	}
}
