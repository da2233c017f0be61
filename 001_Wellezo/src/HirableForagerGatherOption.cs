/// <summary>
/// Plain data holder pairing an item name with a quantity and a cost, all set once by the
/// constructor.
/// </summary>
public class HirableForagerGatherOption
{
	public int Quantity;

	public int Cost;

	public string ItemName;

	public HirableForagerGatherOption(int inQuantity, int inCost, string inItemName)
	{
		Quantity = inQuantity;
		Cost = inCost;
		ItemName = inItemName;
	}
}
