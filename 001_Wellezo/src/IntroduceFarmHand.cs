using UnityEngine;

/// <summary>The tutorial's farm hands: the character a tutorial step moves or animates.</summary>
public static class IntroduceFarmHand
{
	/// <summary>The hero's visual, the hero spawned first if it is not on the farm; null for no such hero.</summary>
	public static GameObject GetCharacterObjectForFTUE(string heroId)
	{
		HeroBehavior hero = HeroManager.Instance.SpawnHero(heroId);
		return hero == null ? null : hero.Visual;
	}
}
