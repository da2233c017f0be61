using UnityEngine;

/// <summary>
/// The farm's visiting characters (heroes), found by id among the manager's children.
/// </summary>
public class HeroManager : MonoBehaviour
{
	public static HeroManager Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	public HeroBehavior GetHero(string heroId)
	{
		foreach (HeroBehavior hero in GetComponentsInChildren<HeroBehavior>(true))
		{
			if (hero.HeroId == heroId)
			{
				return hero;
			}
		}
		return null;
	}
}
