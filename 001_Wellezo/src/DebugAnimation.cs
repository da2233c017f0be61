/*
 * Each frame, copies the name, time and speed of a playing state on an Animation into public
 * fields. When several play, the last one enumerated wins.
 */
using UnityEngine;

public class DebugAnimation : MonoBehaviour
{
	public Animation AnimTarget;

	public string AnimPlaying;

	public float AnimTime;

	public float AnimSpeed;

	private void Start()
	{
		if (AnimTarget == null)
		{
			AnimTarget = GetComponent<Animation>();
		}
	}

	private void Update()
	{
		if (AnimTarget == null)
		{
			return;
		}
		foreach (AnimationState item in AnimTarget)
		{
			if (AnimTarget.IsPlaying(item.name))
			{
				AnimPlaying = item.name;
				AnimTime = item.time;
				AnimSpeed = item.speed;
			}
		}
	}
}
