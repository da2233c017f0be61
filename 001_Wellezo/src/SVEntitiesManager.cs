using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The farm's board: the world entities on it, each made from its prefab with a touch delegate and
/// the game data it shows. At start it places the farm's entities (a new farm's are the setting
/// StartingFarm: "id x y" entries on the ground, comma-separated) and then tells that the entities are
/// loaded.
/// </summary>
public class SVEntitiesManager : MonoBehaviour
{
	public const string StartingFarmSetting = "StartingFarm";

	private static readonly List<GameObject> s_entities = new List<GameObject>();

	public static SVEntitiesManager Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
		s_entities.Clear();
	}

	/// <summary>Places the farm's entities, then raises SVEntityChunkManager.LoadAddedEntitiesComplete.</summary>
	public void LoadEntities()
	{
		ProtoSetting farm = SVProtoDatabase.GetSetting(StartingFarmSetting);
		string[] entries = farm == null ? new string[0] : farm.GetValueArray();
		foreach (string entry in entries)
		{
			string[] parts = entry.Trim().Split(' ');
			ProtoData data = SVProtoDatabase.GetDataByTypeAndId<ProtoData>(parts[0]);
			IProtoPrefab visual = data as IProtoPrefab;
			if (visual == null || string.IsNullOrEmpty(visual.prefab))
			{
				Debug.LogWarning("StartingFarm: no prefab for " + parts[0]);
				continue;
			}
			Vector3 position = new Vector3(float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture), 0f);
			CreateEntity(SVAssetManager.Load<GameObject>(visual.prefab), position, 1f, data);
		}
		SVEntityChunkManager.RaiseLoadAddedEntitiesComplete();
	}

	/// <summary>
	/// A new entity on the board from the prefab, at the position and scale; it shows the game data
	/// entry that its prefab's SVDataScript names.
	/// </summary>
	public static GameObject CreateEntity(GameObject prefab, Vector3 position, float scale)
	{
		return CreateEntity(prefab, position, scale, null);
	}

	/// <summary>A new entity that shows the game data entry (kept in its SVDataScript).</summary>
	public static GameObject CreateEntity(GameObject prefab, Vector3 position, float scale, ProtoData data)
	{
		GameObject entity = Instantiate(prefab, Instance == null ? null : Instance.transform);
		entity.transform.position = position;
		entity.transform.localScale = entity.transform.localScale * scale;
		if (entity.GetComponent<SVTouchDelegate>() == null)
		{
			entity.AddComponent<SVTouchDelegate>();
		}
		if (data != null)
		{
			(entity.GetComponent<SVDataScript>() ?? entity.AddComponent<SVDataScript>()).Data = data;
		}
		s_entities.Add(entity);
		return entity;
	}

	/// <summary>The entities on the board whose market item is of the group.</summary>
	public static HashSet<GameObject> GetWorldEntitiesByGroupName(string groupName)
	{
		HashSet<GameObject> group = new HashSet<GameObject>();
		s_entities.RemoveAll(e => e == null);
		foreach (GameObject entity in s_entities)
		{
			SVDataScript script = entity.GetComponent<SVDataScript>();
			IProtoMarketItem item = script == null ? null : script.Data as IProtoMarketItem;
			if (item != null && item.groupName == groupName)
			{
				group.Add(entity);
			}
		}
		return group;
	}
}
