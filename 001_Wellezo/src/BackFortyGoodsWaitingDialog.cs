/*
 * Dialog that fills its label with a localized title naming the web farm, and closes itself when
 * clicked.
 */
using UnityEngine;

public class BackFortyGoodsWaitingDialog : MonoBehaviour
{
    public UILabel descriptionLabel;
    
    void Start()
    {
        descriptionLabel.text = Legacy.Wellezo.Dravalin.ZLocalization.ZLoc.T2("Dialogs", "backforty_goodswaiting_title", new object[] { "playerName", BackFortyManager.Instance.webFarmName });
    }
    
    void OnClick()
    {
        SVUIManager.Instance.CloseDialog(gameObject);
    }
}
