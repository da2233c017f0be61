using System;
using System.Linq;

/// <summary>
/// The order board's composite cell: one order model per slot of the board named by its model (or
/// _orderboardId), handed to its order cells. A new order in a slot, a change in the player's items
/// and a selected cell reach the slot's model.
/// </summary>
public class OrderboardPhysicalViewModel : ViewModelBase
{
	public string _orderboardId;

	private OrderModel[] _orderModels = new OrderModel[0];

	public event Action ModelsUpdated;

	public string OrderboardId { get { return _orderboardId; } }

	public OrderModel[] CurrentOrderModels { get { return _orderModels; } }

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		if (models.Length > 0 && models[0] is string)
		{
			_orderboardId = (string)models[0];
		}
		base.Initialize(parent, models);
		int slots = 0;
		while (OrderboardManager.Instance.GetSlot(_orderboardId, slots) != null)
		{
			slots++;
		}
		_orderModels = Enumerable.Range(0, slots).Select(i => new OrderModel(_orderboardId, i)).ToArray();
		OrderboardManager.OrderReplaced -= HandleOrderReplaced;
		OrderboardManager.OrderReplaced += HandleOrderReplaced;
		OrderCellViewModel.OrderSelected -= HandleOrderSelected;
		OrderCellViewModel.OrderSelected += HandleOrderSelected;
		if (ModelsUpdated != null)
		{
			ModelsUpdated();
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		OrderboardManager.OrderReplaced -= HandleOrderReplaced;
		OrderCellViewModel.OrderSelected -= HandleOrderSelected;
	}

	private void HandleOrderReplaced(string orderboardId, Order order, int index)
	{
		if (orderboardId == _orderboardId && index < _orderModels.Length)
		{
			_orderModels[index].ReplaceOrder(order);
		}
	}

	private void HandleOrderSelected(string orderboardId, Order order, int index)
	{
		if (orderboardId == _orderboardId)
		{
			foreach (OrderModel model in _orderModels)
			{
				model.SetSelected(model.Index == index);
			}
		}
	}

	private void Update()
	{
		foreach (OrderModel model in _orderModels)
		{
			model.RefreshItemCount();
		}
	}
}
