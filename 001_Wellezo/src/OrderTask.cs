/// <summary>One item an order asks for, and how many.</summary>
public class OrderTask
{
	public string ItemId;
	public int Amount;
}
