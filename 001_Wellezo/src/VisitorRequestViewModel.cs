using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The request of a visitor on the board: the items its order wants. Dragged items dropped on the
/// dialog's drop region fill the order once the player holds all of them.
/// </summary>
public class VisitorRequestViewModel : ViewModelBase
{
	private VisitorSlotModel _model;
	private bool _dropped;

	/// <summary>Raised when a drop did not fill the order: the item cells put their icons back.</summary>
	public event Action Reset;

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		if (models != null && models.Length > 0)
		{
			_model = models[0] as VisitorSlotModel;
		}

		base.Initialize(parent, models);

		VisitorRequestItemCellViewModel.DragEnd -= OnDragEnd;
		VisitorRequestItemCellViewModel.DragEnd += OnDragEnd;
	}

	protected override void OnDestroy()
	{
		VisitorRequestItemCellViewModel.DragEnd -= OnDragEnd;
		base.OnDestroy();
	}

	public List<OrderTask> Tasks
	{
		get { return _model == null ? new List<OrderTask>() : _model.Tasks; }
	}

	/// <summary>The visitor stands on the board and the player holds every item its order asks for.</summary>
	public bool CanFillOrder
	{
		get
		{
			return _model != null && _model.State == VisitorSlotModel.VisitorSlotState.OCCUPIED
				&& Tasks.All(t => t.IsEmptyTask || InventoryHelper.Currency.GetCount(t.ItemId) >= t.Quantity);
		}
	}

	/// <summary>Whether the point lies within the dialog's drop region widget.</summary>
	public bool IsInActiveRegion(Vector3 position)
	{
		Transform region = transform.Find("DropRegion");
		UIWidget widget = region == null ? null : region.GetComponent<UIWidget>();
		if (widget == null)
		{
			return false;
		}
		Vector3 offset = position - region.position;
		Vector3 scale = region.lossyScale;
		return Mathf.Abs(offset.x) <= widget.width * scale.x / 2f && Mathf.Abs(offset.y) <= widget.height * scale.y / 2f;
	}

	/// <summary>
	/// The order is filled on the next frame, so every item cell first sees the drop as a fill and
	/// flies its icon in.
	/// </summary>
	private void OnDragEnd(Vector3 position)
	{
		_dropped = IsInActiveRegion(position) && CanFillOrder;
	}

	private void Update()
	{
		if (!_dropped)
		{
			return;
		}
		_dropped = false;
		CruiseShipManager.Instance.CompleteOrder(_model.MarketEntity.GetOrderId(), delegate(bool filled)
		{
			if (!filled && Reset != null)
			{
				Reset();
			}
		});
	}
}
