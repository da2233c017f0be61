/*
 * Holds the purchase cells that make up one flash sale group.
 */
using UnityEngine;

//===============================================================
public class FlashSaleGroup : MonoBehaviour
{
	public InAppPurchaseCell[] inAppPurchaseCells;
}
