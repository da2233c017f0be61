using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The heroes on the farm. A hero is spawned from its ProtoHero: its prefab as a board entity, with
/// its visual as a child.
/// </summary>
public class HeroManager : MonoBehaviour
{
	private readonly Dictionary<string, HeroBehavior> _heroes = new Dictionary<string, HeroBehavior>();

	public static HeroManager Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>The hero on the farm, or null.</summary>
	public HeroBehavior GetHero(string heroId)
	{
		HeroBehavior hero;
		return heroId != null && _heroes.TryGetValue(heroId, out hero) && hero != null ? hero : null;
	}

	/// <summary>Puts the hero on the farm (at the board's origin) unless it is there; null for no such hero.</summary>
	public HeroBehavior SpawnHero(string heroId)
	{
		HeroBehavior hero = GetHero(heroId);
		ProtoHero data = SVProtoDatabase.GetDataByTypeAndId<ProtoHero>(heroId);
		if (hero != null || data == null)
		{
			return hero;
		}
		GameObject root = SVEntitiesManager.CreateEntity(SVAssetManager.Load<GameObject>(data.prefab), Vector3.zero, 1f, data);
		hero = root.GetComponent<HeroBehavior>() ?? root.AddComponent<HeroBehavior>();
		hero.HeroId = heroId;
		if (!string.IsNullOrEmpty(data.visual))
		{
			hero.Visual = Instantiate(SVAssetManager.Load<GameObject>(data.visual), root.transform);
		}
		_heroes[heroId] = hero;
		return hero;
	}

	/// <summary>The point of interest on the farm with that id, or null.</summary>
	public RuinBehavior GetRuin(string ruinId)
	{
		return FindObjectsOfType<RuinBehavior>().FirstOrDefault(r => r.RuinId == ruinId);
	}

	/// <summary>The place with that id that heroes go to: a point of interest, or null.</summary>
	public RuinBehavior GetLocation(string locationId)
	{
		return GetRuin(locationId);
	}

	/// <summary>The ids of the heroes on the farm whose location is that one.</summary>
	public List<string> GetHeroesAtLocation(string locationId)
	{
		return _heroes.Values.Where(h => h != null && h.Location == locationId).Select(h => h.HeroId).ToList();
	}
}
