/// <summary>A package of goods the web farm sent to the back forty: an amount of one item.</summary>
public class BackFortyPackage
{
	public string id;
	public string itemId;
	public int amount;
}
