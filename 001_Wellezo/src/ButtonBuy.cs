/*
 * When clicked, raises a market buy notification for the item, using its id through a cast to
 * ProtoData, then closes the configured dialog if one is set.
 */
using UnityEngine;

public class ButtonBuy : MonoBehaviour
{
	public GameObject DialogToClose;
	public IProtoMarketItem buyableItem;

	private void OnClick()
	{
		SVGameNotifications.RaiseMarketBuy((buyableItem as ProtoData).id, buyableItem, null);

		if(DialogToClose != null)
		{
			SVUIManager.Instance.CloseDialog(DialogToClose, false);
		}
	}
}
