/*
 * Fills a confirmation dialog with a description, a cost and a cost icon, and runs the supplied
 * callback when its button is activated.
 */
using System;
using UnityEngine;
using Wellezo.Core.Util;

public class ClearItemDialog : MonoBehaviour
{
    public SVButtonCallDelegate ActionButton;
    public UILabel CostLabel;
    public UILabel ActionLabel;
    public UISprite CostIcon;

    private Action _callback;

    public void Setup(string description, int cost, string costType, Action callback)
    {
        ActionButton.OnActivateMethod = OnActivate;
        _callback = callback;
        CostLabel.text = WellezoConvert.ToStringInvariant(cost);

        var inventoryItemData = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(costType);
        // The icon keeps its current sprite when the cost type has no proto entry or no icon.
        if (inventoryItemData != null && inventoryItemData.icon != null)
        {
            CostIcon.atlas = SVUIManager.Instance.GetAtlasForSpriteName(inventoryItemData.Icon);
            CostIcon.spriteName = inventoryItemData.Icon;
        }

        ActionLabel.text = description;
    }

    public void OnActivate(SVButtonCallDelegate dispatchingComponent)
    {
        // A null callback makes activation do nothing.
        if (_callback != null)
        {
            _callback();
        }
    }
}
