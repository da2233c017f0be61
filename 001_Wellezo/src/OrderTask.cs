/// <summary>One item an order asks for, and how many.</summary>
public class OrderTask
{
	public string ItemId;
	public int Amount;

	/// <summary>How many of the item the order asks for.</summary>
	public int Quantity { get { return Amount; } }

	/// <summary>A task that asks for nothing: no item, or none of it.</summary>
	public bool IsEmptyTask { get { return string.IsNullOrEmpty(ItemId) || Amount <= 0; } }
}
