/// <summary>
/// Holds one merchant offer entry: an item id and quantity, with a source id and source type set
/// separately after construction.
/// </summary>
public class MerchantOfferItem 
{
	public string itemId;

	public int amount;

    public string sourceId;

    public MerchantManager.SourceType sourceType;

    public MerchantOfferItem (string item_id, int item_amount) 
	{
		this.itemId = item_id;
		this.amount = item_amount;
	}

	public MerchantOfferItem ()
	{
		this.itemId = string.Empty;
		this.amount = 0;
	}
}
