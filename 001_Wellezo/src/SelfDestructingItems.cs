/// <summary>
/// Items that are gone a while after they are granted: their lifetime is the game data's
/// selfDestructSeconds of the item.
/// </summary>
public class SelfDestructingItems
{
	public static readonly SelfDestructingItems Instance = new SelfDestructingItems();

	/// <summary>Seconds an item of this id lasts once granted; 0 for an item the data does not have.</summary>
	public int GetLifetime(string itemId)
	{
		ProtoInventoryItem item = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(itemId);
		return item == null ? 0 : item.selfDestructSeconds;
	}
}
