/// <summary>
/// The trading post's seafarer, who rents the player extra trading slots: the first rental is free
/// until the player has rented one (the flag ExtraSlotRented).
/// </summary>
public static class SeafarerManager
{
	public static bool ExtraSlotFTUE
	{
		get { return InventoryHelper.GetFlag("ExtraSlotRented") == 0; }
	}
}
