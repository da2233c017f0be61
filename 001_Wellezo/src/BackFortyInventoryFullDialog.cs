/*
 * Dialog for a full inventory with two exits: upgrade closes it and opens the Barn-New dialog,
 * while sell closes it and sells goods at the dialog's position. Any other way of closing is
 * counted as a stat.
 */
using UnityEngine;

public class BackFortyInventoryFullDialog : MonoBehaviour
{
    /// <summary>
    /// Both buttons set this, so OnDialogClosing logs the close stat only for dismissals not made
    /// through them.
    /// </summary>
    bool _closedByNonX = false;

    public UILabel priceText;

    void Start()
    {
        if (priceText != null)
        {
            priceText.text = WellezoConvert.ToStringInvariant(BackFortyManager.Instance.GetBarnFullSellPrice());
        }
    }

    void OnUpgradeClicked()
    {
        _closedByNonX = true;
        SVUIManager.Instance.CloseDialog(gameObject);
        SVUIManager.Instance.OpenDialogByName("Barn-New");
    }
    
    void OnSellClicked()
    {
        _closedByNonX = true;
        var position = gameObject.transform.position;
        SVUIManager.Instance.CloseDialog(gameObject);
        BackFortyManager.Instance.SellGoods(position);
    }

    void OnDialogClosing()
    {
        if(!_closedByNonX)
            StatManager.Instance.TrackCount("game_actions", "web_truck", "truck_received", "inventory_full", "close_dialog");
    }
}
