using UnityEngine;
using Legacy.Wellezo.Dravalin.ZLocalization;

/// <summary>
/// The detail of one order board slot's order: delivering it, trashing it (the slot waits out its
/// skip time) and refilling a skipped slot for cash. Its models are the board's id and the slot's
/// index.
/// </summary>
public class OrderDetailViewModel : ViewModelBase
{
	public const string SKIPPED_PROPERTY = "isSkipped";

	/// <summary>The dialog that opens when the player lacks the order's items.</summary>
	public GameObject OORPrefab;

	protected string _orderboardId;
	protected OrderSlot _selectedModel;

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		if (models.Length == 2 && models[0] is string && models[1] is int)
		{
			_orderboardId = (string)models[0];
			_selectedModel = OrderboardManager.Instance.GetSlot(_orderboardId, (int)models[1]);
		}
	}

	public new virtual void OnDestroy()
	{
		base.OnDestroy();
	}

	/// <summary>Seconds until the trashed order's slot refills, 0 when it is not skipped.</summary>
	public float SkipTimeLeft
	{
		get { return _selectedModel == null || _selectedModel.SkippedUntil <= 0 ? 0f : Mathf.Max(0f, _selectedModel.SkippedUntil - NetStatus.GetServerAuthoritativeTime(_orderboardId)); }
	}

	public bool isSkipped
	{
		get { return SkipTimeLeft > 0f; }
	}

	public virtual void TryDeliveringOrder()
	{
		if (_selectedModel != null)
		{
			OrderboardManager.Instance.TryBuythroughOrder(_orderboardId, _selectedModel.Index, OnDelivered, OORPrefab, null, null);
		}
	}

	/// <summary>The order was delivered: the slot shows its next order.</summary>
	protected virtual void OnDelivered()
	{
		NotifyAllPropertiesChanged();
	}

	public virtual void TrashOrder()
	{
		OrderboardManager.Instance.SkipOrder(_orderboardId, _selectedModel.Index);
		NotifyPropertyChanged(SKIPPED_PROPERTY);
	}

	public virtual void ForceRefresh()
	{
		if (SkipTimeLeft > 0f)
		{
			OrderboardManager.Instance.ForceRefreshSkippedOrder(_orderboardId, _selectedModel.Index, (int)SkipTimeLeft, null, null);
			NotifyPropertyChanged(SKIPPED_PROPERTY);
		}
	}

	public string getOneAndAHalfBoostDurationOnOrderCompletion
	{
		get { return _selectedModel == null ? string.Empty : SVTime.SecondsAsFormattedString(_selectedModel.CurrentOrder.boost50Duration, int.MaxValue, "dhms%"); }
	}

	public string getOneAndAHalfBoostTitle
	{
		get { return ZLoc.T2("Dialogs", "Boost1.5x_OrderTooltip_Title", new object[0]); }
	}
}
