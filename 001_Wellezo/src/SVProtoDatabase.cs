using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game data, read once at start through SVProtoSerializer2 from the data file that ships with
/// the game, and looked up by id and by type.
/// </summary>
public static class SVProtoDatabase
{
	private static Dictionary<string, ProtoData> s_datas = new Dictionary<string, ProtoData>();

	/// <summary>Where the shipped game data is read from.</summary>
	public static string DataFilePath
	{
		get { return Path.Combine(Application.dataPath, "GameData", "ProtoDatabase.bytes"); }
	}

	public static bool IsLoaded { get; private set; }

	public static IEnumerable<ProtoData> AllData { get { return s_datas.Values; } }

	/// <summary>Reads the database from the stream; each entry's id is its key.</summary>
	public static void Load(Stream stream)
	{
		var database = (ProtoDatabase)new SVProtoSerializer2().Deserialize(stream, null, typeof(ProtoDatabase));
		s_datas = database.datas ?? new Dictionary<string, ProtoData>();
		foreach (KeyValuePair<string, ProtoData> entry in s_datas)
		{
			entry.Value.id = entry.Key;
		}
		IsLoaded = true;
	}

	public static void LoadFromFile(string path)
	{
		using (FileStream stream = File.OpenRead(path))
		{
			Load(stream);
		}
	}

	public static ProtoData GetDataByID(string id)
	{
		ProtoData data;
		return id != null && s_datas.TryGetValue(id, out data) ? data : null;
	}

	/// <summary>The data with the id when it is a T, else the default.</summary>
	public static T GetDataByTypeAndId<T>(string id)
	{
		return GetDataByID(id) is T typed ? typed : default(T);
	}

	/// <summary>
	/// Every entry of type T by id; with includeSubclasses, also the entries whose type derives
	/// from T.
	/// </summary>
	public static Dictionary<string, T> GetDataByType<T>(bool includeSubclasses)
	{
		return s_datas.Where(e => includeSubclasses ? e.Value is T : e.Value.GetType() == typeof(T)).ToDictionary(e => e.Key, e => (T)(object)e.Value);
	}

	/// <summary>Every entry of type T by id, as GetDataByType gives them, in an SODictionary.</summary>
	public static SODictionary<T> GetSODictionaryByType<T>(bool includeSubclasses)
	{
		var result = new SODictionary<T>();
		foreach (KeyValuePair<string, T> entry in GetDataByType<T>(includeSubclasses))
		{
			result[entry.Key] = entry.Value;
		}
		return result;
	}

	/// <summary>The first workshop of the market group, or null.</summary>
	public static ProtoWorkshop GetWorkShopByGroupName(string groupName)
	{
		return s_datas.Values.OfType<ProtoWorkshop>().FirstOrDefault(w => w.groupName == groupName);
	}

	public static ProtoSetting GetSetting(string id)
	{
		return GetDataByTypeAndId<ProtoSetting>(id);
	}

	public static int GetSettingOrDefault(string id, int defaultValue)
	{
		ProtoSetting setting = GetSetting(id);
		return setting == null ? defaultValue : (int)setting;
	}
}
