using System;
using System.Collections.Generic;
using System.Linq;
using Legacy.Wellezo.Dravalin.MarketV2Entity;
using Legacy.Wellezo.Dravalin.MarketV2Model;
using UnityEngine;

/// <summary>
/// The gifts other players send this player through the market: it fetches them once the game has
/// loaded and every 9 seconds after, and keeps the rules a gift is accepted by (its destination,
/// its expiry, the whitelist, and the gifts already accepted, which the save keeps).
/// </summary>
public class SocialGiftManager : MonoBehaviour, IUserBlobCallbacks2
{
	/// <summary>How long, in seconds after it was sent, a gift can be accepted.</summary>
	public const string ExpirationSettingId = "SocialGiftExpirationSeconds";

	private const string DestinationTagPrefix = "dest_";

	/// <summary>Where an accepted gift goes; a gift's "dest_" tag names it (the inventory when it has none).</summary>
	public enum DestinationType
	{
		INVENTORY,
		EVENT
	}

	private readonly HashSet<string> _acceptedMarketIds = new HashSet<string>();

	public static SocialGiftManager Instance { get; private set; }

	/// <summary>The time gifts are sent and expire by: the server's for gifting.</summary>
	public static long FeatureTime
	{
		get { return NetStatus.GetServerAuthoritativeTime("gifting"); }
	}

	/// <summary>The gifts and invite rewards listed for this player, as last fetched.</summary>
	public List<MarketV2EntitySocial> Gifts { get; private set; }

	public void Awake()
	{
		Instance = this;
		Gifts = new List<MarketV2EntitySocial>();
		SVEngineNotifications.GameDidLoad += Refresh;
		SVGameNotifications.PeriodicUpdate9Sec += Refresh;
	}

	private void Start()
	{
		SVGameManager.Instance.RegisterComponentForUserBlob(this);
	}

	private void OnDestroy()
	{
		SVEngineNotifications.GameDidLoad -= Refresh;
		SVGameNotifications.PeriodicUpdate9Sec -= Refresh;
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>Fetches the gifts listed for this player; offline, the last ones stay.</summary>
	public void Refresh()
	{
		MarketV2.Item.GetIncoming(delegate(MarketV2.CallbackArgs<List<MarketDataModel>> cba)
		{
			if (cba.Result == MarketV2.StatusCodes.OK)
			{
				Gifts = cba.ResponseContainer.Data.Select(m => m.GetEntity<MarketV2EntitySocial>()).Where(e => e != null).ToList();
			}
		});
	}

	public long GetEntityExpirationForReceiver(MarketV2EntitySocial entity)
	{
		return entity.CreationTime + (int)SVProtoDatabase.GetSetting(ExpirationSettingId);
	}

	public bool IsEntityExpiredForReceiver(MarketV2EntitySocial entity)
	{
		return FeatureTime >= GetEntityExpirationForReceiver(entity);
	}

	public void MarkEntityAccepted(MarketV2EntitySocial entity)
	{
		_acceptedMarketIds.Add(entity.ParentItem.MarketId);
	}

	/// <summary>A gift passes while not yet accepted here, not expired, and on the whitelist within its amount.</summary>
	public bool EntityPassesGiftLimits(MarketV2EntitySocial entity)
	{
		return !_acceptedMarketIds.Contains(entity.ParentItem.MarketId) && !IsEntityExpiredForReceiver(entity) && entity.IsItemIdValid();
	}

	public bool EntityHasValidDestination(MarketV2EntitySocial entity)
	{
		string tag = entity.GetTagWithPrefix(DestinationTagPrefix);
		DestinationType destination;
		return tag == null || Enum.TryParse(tag.Substring(DestinationTagPrefix.Length), true, out destination);
	}

	public DestinationType GetDestinationForEntity(MarketV2EntitySocial entity)
	{
		string tag = entity.GetTagWithPrefix(DestinationTagPrefix);
		return tag == null ? DestinationType.INVENTORY : (DestinationType)Enum.Parse(typeof(DestinationType), tag.Substring(DestinationTagPrefix.Length), true);
	}

	/// <summary>Closes a gift this player sent; the callback gets the gift once closed, else null.</summary>
	public void OwnerForceCloseRemotely(MarketV2EntitySocial entity, Action<MarketV2EntitySocial> callback)
	{
		MarketV2.Item.Close(entity.ParentItem.MarketId, delegate(MarketV2.CallbackArgs<MarketDataModel> cba)
		{
			bool closed = cba.Result == MarketV2.StatusCodes.OK;
			if (closed)
			{
				entity.ParentItem.LoadJson(cba.ResponseContainer.Data.SaveJson());
			}
			if (callback != null)
			{
				callback(closed ? entity : null);
			}
		});
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var data = new BlobSaveDictionary();
		data.Add("accepted", string.Join(",", _acceptedMarketIds));
		return data;
	}

	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		_acceptedMarketIds.Clear();
		_acceptedMarketIds.UnionWith(membersAndValues.GetOrDefault("accepted", string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
	}
}
