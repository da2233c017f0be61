using UnityEngine;

/// <summary>
/// The dialog of a farm storage, the silo or the barn: its upgrade button raises the storage a level
/// when the player can pay for it (FarmStorageManager.Upgrade), and the dialog closes.
/// </summary>
public class StorageUpgradeDialog : MonoBehaviour
{
	public FarmStorageType storage;

	void OnUpgradeClicked()
	{
		if (FarmStorageManager.Instance.Upgrade(storage))
		{
			SVUIManager.Instance.CloseDialog(gameObject);
		}
	}
}
