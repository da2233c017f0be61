/*
 * Shows an item's icon in a preview cell and, on press, attaches a tooltip with the item's name
 * and hint text; Setup must run first so the item is loaded.
 */
using UnityEngine;

public class MerchantOfferPreviewCell : MonoBehaviour {

	public UISprite Icon;
	public GameObject TooltipPrefab;

	private string _itemId = null;
	private ProtoInventoryItem _item;
	private SVTooltip _tooltip;

    /// <summary>
    /// Destroys the tooltip from the latest press so it does not outlive the cell.
    /// </summary>
    void OnDestroy() {
        if(_tooltip != null)
        {
            _tooltip.Destroy();
        }
    }

	public void Setup(string itemId)
    {
		_itemId = itemId;

		ItemManager itemManager = ItemManager.Instance;
		_item = itemManager.GetItem(_itemId);
		
		if(Icon != null)
        {
			UIHelper.SetIcon(_item.Icon, Icon, true, null);
		}
	}

	private void OnPress(bool pressed)
    {
		if(pressed)
        {
            _tooltip = SVTooltip.AddTooltip(Icon.gameObject, TooltipPrefab, _item.GetItemName() + "\n" + _item.GetHintText(null));
		}
	}
}
