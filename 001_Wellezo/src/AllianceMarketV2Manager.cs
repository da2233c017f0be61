using System;
using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin.MarketV2Model;
using UnityEngine;

/// <summary>
/// The club's market: the items listed for the player's club (the cruise's orders), read again on
/// Refresh; new items are told through NewTrade, the whole list through Refreshed.
/// </summary>
public class AllianceMarketV2Manager : MonoBehaviour
{
	public static event Action Refreshed;
	public static event Action<MarketV2EntityType, MarketV2EntityBase> NewTrade;

	private List<MarketDataModel> _items = new List<MarketDataModel>();

	public static AllianceMarketV2Manager Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>The club's items of the type whose entity is a T.</summary>
	public IEnumerable<T> GetEntities<T>(MarketV2EntityType type) where T : MarketV2EntityBase
	{
		return _items.Where(i => i.Type == type).Select(i => i.GetEntity<T>()).Where(e => e != null).ToList();
	}

	public void Refresh(Action callback)
	{
		if (AllianceManager.CurrentAlliance == null)
		{
			_items.Clear();
			callback?.Invoke();
			return;
		}
		MarketV2.Item.GetListedFor(AllianceManager.CurrentAlliance.Id, delegate (MarketV2.CallbackArgs<List<MarketDataModel>> result)
		{
			if (result.Result == MarketV2.StatusCodes.OK)
			{
				HashSet<string> known = new HashSet<string>(_items.Select(i => i.MarketId));
				_items = result.ResponseContainer.Data;
				foreach (MarketDataModel item in _items.Where(i => !known.Contains(i.MarketId) && i.Type != null))
				{
					NewTrade?.Invoke(item.GetEntityType(), item.GetEntity<MarketV2EntityBase>());
				}
				Refreshed?.Invoke();
			}
			callback?.Invoke();
		});
	}
}
