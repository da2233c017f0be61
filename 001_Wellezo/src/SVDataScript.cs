using UnityEngine;

/// <summary>
/// The game data entry that an object in the scene shows: set by whoever makes the object, or named
/// by its id in the object's layout.
/// </summary>
public class SVDataScript : MonoBehaviour
{
	public ProtoData Data;

	/// <summary>The id of the entry, as a layout names it.</summary>
	public string dataId;

	private void Awake()
	{
		if (Data == null && !string.IsNullOrEmpty(dataId))
		{
			Data = SVProtoDatabase.GetDataByID(dataId);
		}
	}
}
