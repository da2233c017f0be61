/// <summary>
/// Plain data holder pairing an item name and a quantity with a selected flag, all set once by the
/// constructor.
/// </summary>
public class HirableForagerSearchOption
{
	public int Quantity;

	public bool Selected;

	public string ItemName;

	public HirableForagerSearchOption(int inQuantity, bool inSelected, string inItemName)
	{
		Quantity = inQuantity;
		Selected = inSelected;
		ItemName = inItemName;
	}
}
