/*
 * Holds a static, settable UnityAdsPackage; its Awake hook does nothing.
 */
using UnityEngine;

public class UnityAdsBootstrap : MonoBehaviour
{
    public static Wellezo.Ads.UnityAdsWrapper.UnityAdsPackage UnityAdsPackage { get; set; }

    private void Awake()
    {
    }
}
