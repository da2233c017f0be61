/*
 * Grants a market item by adding it to InventoryHelper.GrantedMarketItems on Start, then
 * completes.
 */
using System;

[PreserveAttribute(AllMembers = true)]
public class GrantMarketItemAction : SVProtoActionController
{
	public string marketItemId;
	public int amount;
	
	public GrantMarketItemAction(SVProtoAction data) : base(data)
	{
		marketItemId = data.param1;
		
		string amountString = data.param2;
		
		// An empty or missing amount defaults to 1, and "3" gives 3; Convert.ToInt32 throws on
		// non-numeric text.
		amount = string.IsNullOrEmpty(amountString) ? 1 : Convert.ToInt32(amountString);
	}
	
	public override void Start()
	{
		// An empty id grants nothing, but the action still completes.
		if (!string.IsNullOrEmpty(marketItemId))
		{
			InventoryHelper.GrantedMarketItems.Add(marketItemId, amount, "GrantMarketItemAction.Start", false, null, true);
		}
		
		_isComplete = true;
    }
}
