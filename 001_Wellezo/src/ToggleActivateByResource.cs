using UnityEngine;

/// <summary>
/// Shows its object only while the player holds at least minimumAmount of the resource in the
/// named inventory (a flag, by default); it sets the object so when it starts.
/// </summary>
public class ToggleActivateByResource : MonoBehaviour
{
	public string inventoryName = "flags";

	public string resourceId;

	public int minimumAmount = 1;

	public bool ShouldBeActive
	{
		get
		{
			SVInventory inventory = InventoryHelper.ByName(inventoryName);
			return inventory != null && inventory.GetCount(resourceId) >= minimumAmount;
		}
	}

	private void Start()
	{
		NGUITools.SetActive(gameObject, ShouldBeActive);
	}
}
