/*
 * Gives the flash sale HUD its discount percentage, asking IAPManager again on every read instead
 * of storing it.
 */
using UnityEngine;
using System.Collections.Generic;

//===============================================================
public class FlashSaleHudViewModel : ViewModelBase
{
    //=======================================================================
    void Start() { }

    //=======================================================================
    void Update() { }

    //=======================================================================
    public int DiscountPercent
    {
        get
        {
            // A storewide sale has one discount for everything, so that value is returned as it
            // is.
            if (IAPManager.GetFlashSaleType() == FlashSaleType.Storewide)
            {
                return IAPManager.GetFlashSaleDiscount();
            }
            else
            {
                // For other sale types the headline is the largest percentOff among the preset
                // packages: 20 and 35 give 35, and an empty list gives 0.
                int highestDiscount = 0;
                List<ProtoInAppPurchase> packages = IAPManager.GetFlashSalePresetPackagesForMotd();
                foreach (ProtoInAppPurchase ipp in packages)
                {
                    highestDiscount = System.Math.Max(highestDiscount, ipp.percentOff);
                }
                return highestDiscount;
            }
        }
    }
}
