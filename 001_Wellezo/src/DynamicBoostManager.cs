using System.Linq;

/// <summary>
/// The boosts configured in the game data (ProtoBoostConfig), found by the item that activates them.
/// </summary>
public class DynamicBoostManager
{
	public static readonly DynamicBoostManager Instance = new DynamicBoostManager();

	/// <summary>The configuration of the boost that the item activates; null when there is none.</summary>
	public BoostConfig GetConfigFromItem(string itemId)
	{
		ProtoBoostConfig config = SVProtoDatabase.GetDataByType<ProtoBoostConfig>(true).Values.FirstOrDefault(c => c.item == itemId);
		return config == null ? null : new BoostConfig(config);
	}

	/// <summary>The configuration of that id; null when there is none.</summary>
	public BoostConfig GetConfigFromId(string configId)
	{
		ProtoBoostConfig config = SVProtoDatabase.GetDataByTypeAndId<ProtoBoostConfig>(configId);
		return config == null ? null : new BoostConfig(config);
	}
}
