using UnityEngine;

/// <summary>
/// The game data entry that an object in the scene shows. A prefab names the entry by its id
/// (DataId); an object made from the prefab gets that entry as it wakes, unless it was given one.
/// </summary>
public class SVDataScript : MonoBehaviour
{
	public ProtoData Data;

	/// <summary>The id of the game data entry that the object shows.</summary>
	public string DataId;

	private void Awake()
	{
		if (Data == null && !string.IsNullOrEmpty(DataId))
		{
			Data = SVProtoDatabase.GetDataByTypeAndId<ProtoData>(DataId);
		}
	}
}
