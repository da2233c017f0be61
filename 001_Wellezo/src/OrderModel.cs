using System;
using System.Linq;

/// <summary>
/// One slot of an order board as its cell shows it: the slot's current order, whether the player
/// holds its items, and whether the player selected it.
/// </summary>
public class OrderModel
{
	public event Action OrderReplacedHandler;
	public event Action ItemCountChangedHandler;
	public event Action SelectionChangedHandler;

	public OrderModel(string orderboardId, int index)
	{
		OrderboardId = orderboardId;
		Index = index;
		CurrentOrder = OrderboardManager.Instance.GetSpecificOrder(orderboardId, index);
		HasEnoughItems = HoldsItems();
	}

	public string OrderboardId { get; private set; }
	public int Index { get; private set; }
	public Order CurrentOrder { get; private set; }
	public bool HasEnoughItems { get; set; }
	public bool IsSelected { get; private set; }

	private bool HoldsItems()
	{
		return CurrentOrder != null && CurrentOrder.Tasks.All(t => InventoryHelper.Currency.GetCount(t.ItemId) >= t.Amount);
	}

	/// <summary>The slot got a new order.</summary>
	public void ReplaceOrder(Order order)
	{
		CurrentOrder = order;
		HasEnoughItems = HoldsItems();
		Raise(OrderReplacedHandler);
		Raise(ItemCountChangedHandler);
	}

	/// <summary>Checks the player's items again; tells the cell when the order became deliverable or stopped being so.</summary>
	public void RefreshItemCount()
	{
		bool holdsItems = HoldsItems();
		if (holdsItems != HasEnoughItems)
		{
			HasEnoughItems = holdsItems;
			Raise(ItemCountChangedHandler);
		}
	}

	public void SetSelected(bool selected)
	{
		if (selected != IsSelected)
		{
			IsSelected = selected;
			Raise(SelectionChangedHandler);
		}
	}

	private static void Raise(Action handler)
	{
		if (handler != null)
		{
			handler();
		}
	}
}
