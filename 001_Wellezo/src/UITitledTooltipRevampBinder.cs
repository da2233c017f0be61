/*
 * Extends the titled tooltip binder with a revamp tooltip, used when both view-model flags read in
 * Start are true and FTUEManager reports no FTUE active. In that case Start swaps tooltipPrefab
 * for revampTooltipPrefab or for the asset loaded from revampTooltipPrefabPath. CreateTooltip and
 * OnMouseUp test the same condition on every call; the revamp path builds a TitledTooltipRevamp
 * and, on mouse-up, sets autoDismiss instead of running the base handler.
 */
using Legacy.Wellezo.Dravalin.ZLocalization;
using UnityEngine;

public class UITitledTooltipRevampBinder : UITitledTooltipBinder
{
	[BindableProperty(BindableProperty.PropertyType.Property)]
	public string itemId;

	[BindableProperty(BindableProperty.PropertyType.Property)]
	public string revampTooltipOnOff;

	[BindableProperty(BindableProperty.PropertyType.Property)]
	public string showRevampTooltip;

	public GameObject revampTooltipPrefab;

	public string revampTooltipPrefabPath;

	private bool _revampOn;

	private bool _isCraftTask;

	protected override void Start()
	{
		base.Start();
		if (!string.IsNullOrEmpty(revampTooltipOnOff))
		{
			// Both flags are read once here, so later view-model changes to them are not seen.
			_isCraftTask = this.GetPropertyValue<bool>(revampTooltipOnOff, -1);
		}
		if (!string.IsNullOrEmpty(showRevampTooltip))
		{
			_revampOn = this.GetPropertyValue<bool>(showRevampTooltip, -1);
		}
		if (_revampOn && _isCraftTask && !FTUEManager.IsFTUEActive())
		{
			if (revampTooltipPrefab != null)
			{
				tooltipPrefab = revampTooltipPrefab;
			}
			// An assigned prefab wins; the path is loaded only when no prefab is set.
			if (revampTooltipPrefab == null && revampTooltipPrefabPath != null)
			{
				tooltipPrefab = SVAssetManager.Load<GameObject>(revampTooltipPrefabPath);
			}
		}
	}

	protected override SVTooltip CreateTooltip(GameObject prefab)
	{
		if (_revampOn && _isCraftTask && !FTUEManager.IsFTUEActive())
		{
			// The title stays empty when no localizedTitleProperty is set, and the item id stays
			// empty when itemId is unset.
			string empty = string.Empty;
			string itemId = string.Empty;
			if (!string.IsNullOrEmpty(localizedTitleProperty))
			{
				object propertyValue = this.GetPropertyValue<object>(localizedTitleProperty, titleIndex);
				empty = ZLoc.T2("Dialogs", "Generic_String", new object[2] { "string", propertyValue });
			}
			if (!string.IsNullOrEmpty(this.itemId))
			{
				itemId = this.GetPropertyValue<string>(this.itemId, -1);
			}
			return TitledTooltipRevamp.AddTooltip(GetOrCreateAnchor(), prefab, empty, GetLocalizedText(), itemId);
		}
		return base.CreateTooltip(prefab);
	}

	public override void OnMouseUp()
	{
		if (_revampOn && _isCraftTask && !FTUEManager.IsFTUEActive())
		{
			if (_tooltip != null)
			{
				_tooltip.autoDismiss = true;
			}
		}
		else
		{
			base.OnMouseUp();
		}
	}
}
