using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The market dialog, where the player buys buildings, animals and decorations. OpenDialog opens
/// it at the market item whose id it is given, raising MarketOpen with the item's category and the
/// number of market items shown in it; MarketClose is raised as it closes.
/// </summary>
public class Market : MonoBehaviour
{
	public string ItemId { get; private set; }

	public static void OpenDialog(string itemId)
	{
		Market market = SVUIManager.Instance.OpenCustomDialog<Market>();
		if (market != null)
		{
			market.ItemId = itemId;
			var item = SVProtoDatabase.GetDataByID(itemId) as IProtoMarketItem;
			int category = item == null ? 0 : item.marketCategory;
			int count = SVProtoDatabase.GetDataByType<ProtoMarketItem>(true).Values.Count(m => m.showInMarket && m.marketCategory == category);
			SVGameNotifications.RaiseMarketOpen(category.ToString(CultureInfo.InvariantCulture), count);
		}
	}

	private void OnDialogClosing()
	{
		SVGameNotifications.RaiseMarketClose();
	}
}
