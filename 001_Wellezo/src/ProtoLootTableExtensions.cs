/// <summary>
/// What the screens show of a loot table.
/// </summary>
public static class ProtoLootTableExtensions
{
	/// <summary>
	/// The table's own icon, else the icon of the item of its first fixed drop.
	/// </summary>
	public static string GetLootTableIcon(this ProtoLootTable lootTable)
	{
		if (!string.IsNullOrEmpty(lootTable.icon) || lootTable.fixedDrops.Length == 0)
		{
			return lootTable.icon;
		}
		IProtoItem item = SVProtoDatabase.GetDataByTypeAndId<IProtoItem>(lootTable.fixedDrops[0].item);
		return item == null ? null : item.icon;
	}
}
