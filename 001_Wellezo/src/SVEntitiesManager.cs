using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The farm's board: the world entities on it, each made from its prefab with a touch delegate and
/// the game data it shows. At start it places the farm's entities and then tells that the entities
/// are loaded: a new farm's are the setting StartingFarm ("id x y" entries on the ground,
/// comma-separated), a player's farm is the one in the save. The save keeps each entity that shows
/// game data (but the heroes, which the hero manager spawns) with its position and the state of its
/// components that keep one (IUserBlobCallbacksSimple).
/// </summary>
public class SVEntitiesManager : MonoBehaviour, IUserBlobCallbacks2
{
	public const string StartingFarmSetting = "StartingFarm";

	private static readonly List<GameObject> s_entities = new List<GameObject>();

	/// <summary>The board as the save holds it; its "entities" are missing for a new farm.</summary>
	private Dictionary<string, object> _saved = new Dictionary<string, object>();
	private bool _loaded;

	public static SVEntitiesManager Instance { get; private set; }

	public void Awake()
	{
		if (Instance == this)
		{
			return;
		}
		Instance = this;
		s_entities.Clear();
		if (SVGameManager.Instance != null)
		{
			SVGameManager.Instance.RegisterComponentForUserBlob(this);
		}
	}

	/// <summary>
	/// Places the farm's entities (the saved ones, or StartingFarm's for a new farm), then raises
	/// SVEntityChunkManager.LoadAddedEntitiesComplete.
	/// </summary>
	public void LoadEntities()
	{
		List<object> saved = _saved.GetOrDefault<List<object>>("entities", null);
		if (saved != null)
		{
			foreach (Dictionary<string, object> entry in saved.OfType<Dictionary<string, object>>())
			{
				Vector3 position = new Vector3(entry.GetOrDefault("x", 0f), entry.GetOrDefault("y", 0f), entry.GetOrDefault("z", 0f));
				GameObject entity = Place(entry.GetOrDefault("id", string.Empty), position);
				Dictionary<string, object> states = entry.GetOrDefault<Dictionary<string, object>>("state", null);
				if (entity == null || states == null)
				{
					continue;
				}
				foreach (IUserBlobCallbacksSimple component in entity.GetComponents<IUserBlobCallbacksSimple>())
				{
					Dictionary<string, object> state = states.GetOrDefault<Dictionary<string, object>>(component.GetType().Name, null);
					if (state != null)
					{
						component.RestoreFromBlobData(state);
					}
				}
			}
		}
		else
		{
			ProtoSetting farm = SVProtoDatabase.GetSetting(StartingFarmSetting);
			string[] entries = farm == null ? new string[0] : farm.GetValueArray();
			foreach (string entry in entries)
			{
				string[] parts = entry.Trim().Split(' ');
				Place(parts[0], new Vector3(float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture), 0f));
			}
		}
		_loaded = true;
		SVEntityChunkManager.RaiseLoadAddedEntitiesComplete();
	}

	/// <summary>A new entity showing the game data entry of that id, made from its prefab; null when it has none.</summary>
	private static GameObject Place(string id, Vector3 position)
	{
		ProtoData data = SVProtoDatabase.GetDataByTypeAndId<ProtoData>(id);
		IProtoPrefab visual = data as IProtoPrefab;
		if (visual == null || string.IsNullOrEmpty(visual.prefab))
		{
			Debug.LogWarning("SVEntitiesManager: no prefab for " + id);
			return null;
		}
		return CreateEntity(SVAssetManager.Load<GameObject>(visual.prefab), position, 1f, data);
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
		SVGameManager.RequestSaveUserBlob();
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

	/// <summary>The board's entities, or, until they are placed, the board as the save held it.</summary>
	public BlobSaveDictionary GetBlobDataToSave()
	{
		if (!_loaded)
		{
			return new BlobSaveDictionary(_saved.GetEnumerator());
		}
		var entities = new BlobSaveList();
		s_entities.RemoveAll(e => e == null);
		foreach (GameObject entity in s_entities)
		{
			SVDataScript script = entity.GetComponent<SVDataScript>();
			if (script == null || script.Data == null || script.Data is ProtoHero)
			{
				continue;
			}
			var states = new BlobSaveDictionary();
			foreach (IUserBlobCallbacksSimple component in entity.GetComponents<IUserBlobCallbacksSimple>())
			{
				states.Add(component.GetType().Name, component.GetBlobDataToSave());
			}
			var entry = new BlobSaveDictionary();
			entry.Add("id", script.Data.id);
			entry.Add("x", entity.transform.position.x);
			entry.Add("y", entity.transform.position.y);
			entry.Add("z", entity.transform.position.z);
			entry.Add("state", states);
			entities.Add(entry);
		}
		var data = new BlobSaveDictionary();
		data.Add("entities", entities);
		return data;
	}

	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		_saved = membersAndValues;
	}
}
