/*
 * Plays one assigned clip as an interrupt on an AnimationPlayer, found in children if unassigned.
 * PlayEffect reports whether both were present.
 */
using UnityEngine;

public class DooberReactionAnimation : MonoBehaviour
{
	public AnimationClip dooberAnimation;

	public AnimationPlayer animationPlayer;

	private void Awake()
	{
		if (animationPlayer == null)
		{
			animationPlayer = base.gameObject.GetComponentInChildren<AnimationPlayer>();
		}
	}

	public bool PlayEffect()
	{
		if (animationPlayer != null && dooberAnimation != null)
		{
			animationPlayer.PlayInterrupt(dooberAnimation.name, 0f);
			return true;
		}
		return false;
	}
}
