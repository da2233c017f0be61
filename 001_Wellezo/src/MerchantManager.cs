using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The merchants' offers: each merchant (ProtoMerchant) offers, from its sources, up to maxOffers
/// orders, each asking for a source's item in its points' amount.
/// </summary>
public class MerchantManager : MonoBehaviour
{
	/// <summary>Where an offer's item comes from: a plain source, or the merchant's jackpot.</summary>
	public enum SourceType
	{
		Item,
		Jackpot
	}

	public static MerchantManager Instance;

	private readonly Dictionary<string, List<MerchantOffer>> _offers = new Dictionary<string, List<MerchantOffer>>();

	public void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>The lighthouse merchant's offers; null when the data has no such merchant.</summary>
	public List<MerchantOffer> GetLighthouseOffers(string merchantId)
	{
		List<MerchantOffer> offers;
		if (!_offers.TryGetValue(merchantId, out offers))
		{
			ProtoMerchant merchant = SVProtoDatabase.GetDataByTypeAndId<ProtoMerchant>(merchantId);
			if (merchant == null)
			{
				return null;
			}
			offers = (merchant.sources ?? new ProtoMerchantSource[0])
				.Where(source => source.customRequirement == null || source.customRequirement.EvaluateOrDefault(true))
				.Take(merchant.maxOffers)
				.Select(source => new MerchantOffer
				{
					merchantId = merchantId,
					items = { new MerchantOfferItem(source.itemId, Mathf.Max(1, source.points)) { sourceId = merchantId, sourceType = source.isJackpot ? SourceType.Jackpot : SourceType.Item } }
				}).ToList();
			_offers[merchantId] = offers;
		}
		return offers;
	}
}
