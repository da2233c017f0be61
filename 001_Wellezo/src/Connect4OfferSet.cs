using System;
using System.Collections.Generic;

/// <summary>
/// A Connect4 board: its orders laid out row by row in a square. The board is solved when a move
/// completes a row, a column or a diagonal (up to three lines at once, the 1x to 3x sub rewards),
/// or when it is bought through.
/// </summary>
public class Connect4OfferSet
{
	public static event Action<Connect4OfferSet> Connect4Solved;

	private readonly Connect4EventV2Manager.EventContext _context;
	private readonly ProtoConnect4OfferSet _data;
	private bool _solved;

	public Connect4OfferSet(Connect4EventV2Manager.EventContext context, ProtoConnect4OfferSet data)
	{
		_context = context;
		_data = data;
		Offers = new List<Connect4Offer>();
		foreach (ProtoConnect4Offer offer in data.offers)
		{
			Offers.Add(new Connect4Offer(this, offer));
		}
	}

	public string Id
	{
		get { return _data.id; }
	}

	public List<Connect4Offer> Offers { get; private set; }

	public int BuyThroughPrice
	{
		get { return _data.buyThroughPrice; }
	}

	public int NumConnect4s { get; private set; }

	public bool DidBuythrough { get; private set; }

	/// <summary>
	/// The sub reward points for the lines solved; a buy-through counts as three.
	/// </summary>
	public int GetRewardPoints()
	{
		return _context.GetSubReward(DidBuythrough ? 3 : NumConnect4s).pointsAmount;
	}

	public void CheckSolved()
	{
		int side = (int)Math.Sqrt(Offers.Count);
		int lines = 0;
		for (int i = 0; i < side; i++)
		{
			lines += IsLine(i * side, 1, side) + IsLine(i, side, side);
		}
		lines += IsLine(0, side + 1, side) + IsLine(side - 1, side - 1, side);
		if (lines > 0)
		{
			NumConnect4s = Math.Min(lines, 3);
			Solve();
		}
	}

	private int IsLine(int start, int step, int side)
	{
		for (int i = 0; i < side; i++)
		{
			Connect4OfferState state = Offers[start + i * step].State;
			if (state != Connect4OfferState.Complete && state != Connect4OfferState.Fulfilled)
			{
				return 0;
			}
		}
		return 1;
	}

	/// <summary>
	/// Completes every order of the board at once; the payment is the caller's.
	/// </summary>
	public void BuyThrough()
	{
		foreach (Connect4Offer offer in Offers)
		{
			offer.State = Connect4OfferState.Complete;
		}
		DidBuythrough = true;
		Solve();
	}

	private void Solve()
	{
		if (_solved)
		{
			return;
		}
		_solved = true;
		SVGameManager.RequestSaveUserBlob();
		if (Connect4Solved != null)
		{
			Connect4Solved(this);
		}
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		BlobSaveDictionary data = new BlobSaveDictionary();
		BlobSaveList offers = new BlobSaveList();
		foreach (Connect4Offer offer in Offers)
		{
			BlobSaveDictionary saved = new BlobSaveDictionary();
			saved.Add("item", offer.ItemId);
			saved.Add("amount", offer.Amount);
			saved.Add("state", (int)offer.State);
			offers.Add(saved);
		}
		data.Add("id", Id);
		data.Add("offers", offers);
		return data;
	}

	public void RestoreFromBlobData(Dictionary<string, object> savedData)
	{
		List<object> offers = savedData["offers"] as List<object>;
		for (int i = 0; i < offers.Count && i < _data.offers.Length; i++)
		{
			Dictionary<string, object> saved = offers[i] as Dictionary<string, object>;
			Offers[i] = new Connect4Offer(this, _data.offers[i], saved["item"] as string);
			Offers[i].Amount = Convert.ToInt32(saved["amount"]);
			Offers[i].State = (Connect4OfferState)Convert.ToInt32(saved["state"]);
		}
	}
}
