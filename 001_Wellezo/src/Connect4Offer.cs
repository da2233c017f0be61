using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One order on a Connect4 board: an amount of an item drawn by weight from the order's category
/// set (or the saved item), paying points, coins and XP per unit. Completing it may solve its
/// board.
/// </summary>
public class Connect4Offer
{
	private readonly Connect4OfferSet _offerSet;
	private readonly ProtoConnect4Offer _data;
	private readonly ProtoConnect4CategoryItem _categoryItem;

	public Connect4Offer(Connect4OfferSet offerSet, ProtoConnect4Offer data, string savedItemId = null)
	{
		_offerSet = offerSet;
		_data = data;
		ProtoConnect4CategorySet category = SVProtoDatabase.GetDataByTypeAndId<ProtoConnect4CategorySet>(data.category);
		int roll = Random.Range(0, TotalWeight(category));
		foreach (ProtoConnect4CategoryItem item in category.items)
		{
			_categoryItem = item;
			roll -= item.weight;
			if (savedItemId == null ? roll < 0 : item.item == savedItemId)
			{
				break;
			}
		}
		Amount = _categoryItem.amountExp.EvaluateOrDefault(1);
		State = IsFulfilledByDefault() ? Connect4OfferState.Fulfilled : (data.disabled ? Connect4OfferState.Disabled : data.initialState);
	}

	private static int TotalWeight(ProtoConnect4CategorySet category)
	{
		int total = 0;
		foreach (ProtoConnect4CategoryItem item in category.items)
		{
			total += item.weight;
		}
		return total;
	}

	public Connect4OfferState State { get; set; }

	public string ItemId
	{
		get { return _categoryItem.item; }
	}

	public ProtoInventoryItem Item
	{
		get { return SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(ItemId); }
	}

	public int Amount { get; set; }

	public int Points
	{
		get { return _categoryItem.pointsUnit * Amount; }
	}

	public int XP
	{
		get { return _categoryItem.xpUnit * Amount; }
	}

	public int CoinsBoosted
	{
		get { return _categoryItem.coinsUnit * Amount; }
	}

	/// <summary>
	/// An order marked completed in the data is done from the start and takes no items.
	/// </summary>
	public bool IsFulfilledByDefault()
	{
		return _data.completed || _data.initialState == Connect4OfferState.Fulfilled;
	}

	public void Complete()
	{
		State = Connect4OfferState.Complete;
		_offerSet.CheckSolved();
	}
}
