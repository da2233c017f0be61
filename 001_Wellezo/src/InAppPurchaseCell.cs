using UnityEngine;

/// <summary>A cell of the store showing one purchase; showing it tells IAPManager the player viewed it.</summary>
public class InAppPurchaseCell : MonoBehaviour
{
	public ProtoInAppPurchase Data { get; private set; }

	public void Show(ProtoInAppPurchase iap)
	{
		Data = iap;
		IAPManager.RaiseViewPackage(iap);
	}
}
