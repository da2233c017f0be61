using System.Collections;
using UnityEngine;

/// <summary>
/// The notice that the player owns a notifying item for the first time. Queue shows it once the
/// delay has passed, behind any dialog already open.
/// </summary>
public class ItemNotifyDialog : MonoBehaviour
{
	public ProtoInventoryItem Item { get; private set; }

	public static void Queue(ProtoInventoryItem item, int delaySeconds)
	{
		SVUIManager.Instance.StartCoroutine(QueueAfter(item, delaySeconds));
	}

	private static IEnumerator QueueAfter(ProtoInventoryItem item, int delaySeconds)
	{
		yield return new WaitForSeconds(delaySeconds);
		SVUIManager.Instance.QueueCustomDialog<ItemNotifyDialog>((dialog, data) => dialog.GetComponent<ItemNotifyDialog>().Item = item);
	}
}
