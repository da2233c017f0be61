using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin.MarketV2Entity;
using Legacy.Wellezo.Dravalin.MarketV2Model;
using UnityEngine;

/// <summary>
/// Social boosts: the bottle offers of the game data's ProtoSocialBoostManager, each with a buy
/// cooldown kept in the save, and the boosts that players have activated for this player on the
/// market.
/// </summary>
public class SocialBoostManager : MonoBehaviour, IUserBlobCallbacks2
{
	/// <summary>The flag a player sets to take no part in social boosts.</summary>
	public const string OPT_OUT_FLAG = "SocialBoostOptOut";

	public static SocialBoostManager Instance { get; private set; }

	private readonly Dictionary<string, long> _cooldownEnds = new Dictionary<string, long>();
	private List<MarketV2EntityBoost> _marketBoosts = new List<MarketV2EntityBoost>();

	/// <summary>The game data's social boost settings; null when the data has none.</summary>
	public ProtoSocialBoostManager Data
	{
		get { return SVProtoDatabase.GetDataByType<ProtoSocialBoostManager>(true).Values.FirstOrDefault(); }
	}

	/// <summary>The offer bought with the soft currency.</summary>
	public SocialBoostBuyOffer coinBuyOffer
	{
		get { return Data == null ? null : Data.buyOffers.FirstOrDefault(offer => offer.costCurrency == GameProtoDatabase.GetSoftCostCurrencyName()); }
	}

	public void Awake()
	{
		Instance = this;
		SVGameManager.Instance.RegisterComponentForUserBlob(this);
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>On when the game data has social boosts.</summary>
	public static bool IsFeatureOn()
	{
		return Instance != null && Instance.Data != null;
	}

	/// <summary>On for a player who has not opted out.</summary>
	public static bool isSocialBoostOptOn()
	{
		return IsFeatureOn() && InventoryHelper.GetFlag(OPT_OUT_FLAG) == 0;
	}

	public bool IsLevelLocked()
	{
		return Data == null || SVLevelManager.Instance.Level < Data.levelLock;
	}

	/// <summary>Seconds until the offer can be bought again; 0 when it can.</summary>
	public int GetBuyCooldownRemaining(SocialBoostBuyOffer offer)
	{
		long end;
		_cooldownEnds.TryGetValue(CooldownKey(offer), out end);
		return (int)System.Math.Max(0, end - NetStatus.GetServerAuthoritativeTime("socialBoosts"));
	}

	public void StartBuyCooldown(SocialBoostBuyOffer offer)
	{
		_cooldownEnds[CooldownKey(offer)] = NetStatus.GetServerAuthoritativeTime("socialBoosts") + offer.cooldown;
		SVGameManager.RequestSaveUserBlob();
	}

	/// <summary>
	/// An offer's cooldown is kept under its place among the game data's offers, since several
	/// offers may sell the same item.
	/// </summary>
	private string CooldownKey(SocialBoostBuyOffer offer)
	{
		return "offer_" + System.Array.IndexOf(Data.buyOffers, offer);
	}

	/// <summary>The boosts active for this player on the market, as the market answers now (the last answer when offline).</summary>
	public List<MarketV2EntityBoost> GetActiveMarketBoosts()
	{
		MarketV2.Item.GetIncoming(delegate(MarketV2.CallbackArgs<List<MarketDataModel>> cba)
		{
			if (cba.Result == MarketV2.StatusCodes.OK)
			{
				_marketBoosts = cba.ResponseContainer.Data.Select(m => m.GetEntity<MarketV2EntityBoost>()).Where(e => e != null).ToList();
			}
		});
		return _marketBoosts.Where(boost => boost.IsActive()).ToList();
	}

	public MarketV2EntityBoost GetActiveMarketBoostByID(string boostId)
	{
		return GetActiveMarketBoosts().FirstOrDefault(boost => boost.BoostId == boostId);
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var data = new BlobSaveDictionary();
		foreach (KeyValuePair<string, long> cooldown in _cooldownEnds)
		{
			data.Add(cooldown.Key, cooldown.Value);
		}
		return data;
	}

	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		_cooldownEnds.Clear();
		foreach (string offer in membersAndValues.Keys)
		{
			_cooldownEnds[offer] = membersAndValues.GetOrDefault(offer, 0L);
		}
	}
}
