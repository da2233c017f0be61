/*
 * One slot in a send list that shows either a package's item icon and amount, or an empty-state
 * group. Setup stores the owning dialog and an unload callback, then FinalizePackage sets the
 * package and switches the visuals. Clicking an empty slot asks the dialog to pre-populate from
 * this cell. Clicking a filled slot calls the unload callback, or shows a localized tooltip when
 * none was given. The tooltip is hidden on destroy.
 */
using System;
using UnityEngine;

public class BackFortySendCell : MonoBehaviour
{
    public UISprite ItemIcon; 
    public UILabel Count;
    public GameObject Background;
    public GameObject EmptyGroup;
    public SVTooltip TooltipPrefab;
    public GameObject TooltipContainer;

    private BackFortyPackage _package;
    private BackFortyDialog _dialog;
    private SVTooltip _tooltip;

    /// <summary>
    /// Setup assigns this rather than adding to it, so each Setup replaces any earlier handler.
    /// When it is null, clicks on a filled cell fall back to the tooltip.
    /// </summary>
    private event Action<BackFortyPackage, GameObject> _unload;

    public void Setup(BackFortyDialog dialog, BackFortyPackage package, Action<BackFortyPackage, GameObject> unload)
    {
        _dialog = dialog;
        _unload = unload;
        FinalizePackage(package);
    }

    void OnDestroy()
    {
        HideTooltip();
    }

    public void ShowTooltip()
    {
        if(_package != null)
        {
            if(TooltipPrefab != null && TooltipContainer != null)
            {
                string message = Legacy.Wellezo.Dravalin.ZLocalization.ZLoc.T2("Dialogs", "backforty_sendtooltip", new object[] { "playerName", BackFortyManager.Instance.webFarmName });
                _tooltip = SVTooltip.AddTooltip(TooltipContainer, TooltipPrefab.gameObject, message);
            }
        }
    }

    public void HideTooltip()
    {
        if(_tooltip != null)
        {
            _tooltip.Hide();
            _tooltip = null;
        }
    }

    public void FinalizePackage(BackFortyPackage package)
    {
        _package = package;

        SetupItem();
        if(_package == null)
        {
            SetEmpty();
        }
        else
        {
            SetAvailable();
        }
    }

    private void SetupItem()
    {
        if(_package != null)
        {
            ProtoInventoryItem item = ItemManager.Instance.GetItem(_package.itemId);
            // An unknown item id leaves the previous count text and icon in place, but
            // FinalizePackage still marks the cell available.
            if(item == null) 
            {
                return;
            }
            Count.text = WellezoConvert.ToStringInvariant(_package.amount);
            UIHelper.SetIcon(item.Icon, ItemIcon);
        }
    }

    private void SetEmpty()
    {
        HideAll(false);
        if(EmptyGroup != null)
        {
            EmptyGroup.SetActive(true);
        }
    }

    private void SetAvailable()
    {
        HideAll(true);
    }

    /// <summary>
    /// With showItemInfo false, the icon, count and background are hidden for the empty state.
    /// EmptyGroup is always deactivated here and shown again only by SetEmpty.
    /// </summary>
    private void HideAll(bool showItemInfo = true)
    {
        if(EmptyGroup != null)
        {
            EmptyGroup.SetActive(false);
        }
        ItemIcon.gameObject.SetActive(showItemInfo);
        Count.gameObject.SetActive(showItemInfo);
        if(Background != null)
        {
            Background.SetActive(showItemInfo);
        }
    }

    void OnClick()
    {
        if(_package == null)
        {
            if(_dialog != null)
            {
                _dialog.PopulatePreSend(this);
            }
        }
        else if(_unload != null)
        {
            _unload(_package, ItemIcon.gameObject);
        }
        else
        {
            ShowTooltip();
        }
    }
}
