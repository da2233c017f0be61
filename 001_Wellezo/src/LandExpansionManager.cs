using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The land plots of the farm (ProtoLandExpansion, their ids built from their grid x and y): which
/// the player bought, buying one for its cost, and the timed sale the settings describe, which puts
/// plots on sale at a discount and rewards the fifth plot bought on it. The plot whose pollution is
/// highlighted is cleared with the gloom vacuum, which makes it the player's. Kept in the player's save.
/// </summary>
public class LandExpansionManager : MonoBehaviour, IUserBlobCallbacks2, IToolInteractDelegate
{
	/// <summary>Plots bought on one sale that unlock its reward.</summary>
	public const int UNLOCKED_SALE_REWARD_COUNT = 5;

	/// <summary>World units between neighbouring plots.</summary>
	public const float PlotSize = 10f;

	public static LandExpansionManager Instance;

	private readonly HashSet<string> _purchased = new HashSet<string>();
	private long _saleStart;
	private long _lastTimeExpansionSaleWatch;

	public bool LoadedExpansions { get; private set; }
	public bool ExpansionSaleSetupComplete { get; private set; }
	public int TotalPurchasedOnSale { get; private set; }
	public bool HasRewardCollected { get; set; }

	public void Awake()
	{
		Instance = this;
		SVGameManager.Instance.RegisterComponentForUserBlob(this);
	}

	private void Start()
	{
		foreach (ProtoLandExpansion expansion in SVProtoDatabase.GetSODictionaryByType<ProtoLandExpansion>(true).Values.OfType<ProtoLandExpansion>())
		{
			string[] parts = expansion.id.Split('_');
			int x, y;
			if (parts.Length >= 3 && int.TryParse(parts[parts.Length - 2], out x) && int.TryParse(parts[parts.Length - 1], out y))
			{
				expansion.x = x;
				expansion.y = y;
				expansion.position = new Vector3(x * PlotSize, y * PlotSize, 0f);
			}
		}
		LoadedExpansions = true;
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public static string BuildKey(int x, int y)
	{
		return "expansion_" + x + "_" + y;
	}

	/// <summary>
	/// The id of the plot that holds the board position (plots lie on the ground, x and y, as in
	/// Start).
	/// </summary>
	public string GetId(Vector3 position)
	{
		return BuildKey(Mathf.FloorToInt(position.x / PlotSize), Mathf.FloorToInt(position.y / PlotSize));
	}

	public ProtoLandExpansion GetLandExpansion(string id)
	{
		return id == null ? null : SVProtoDatabase.GetDataByTypeAndId<ProtoLandExpansion>(id);
	}

	public bool IsPurchased(string id)
	{
		return _purchased.Contains(id);
	}

	/// <summary>Below the level that lets the player buy the plot at all.</summary>
	public bool IsHardLocked(ProtoLandExpansion expansion)
	{
		int level = expansion.minUnlockLevelBuyThrough > 0 ? expansion.minUnlockLevelBuyThrough : expansion.unlockLevel;
		return SVLevelManager.Instance.Level < level;
	}

	/// <summary>
	/// Not bought, not hard locked, and, when the plot enforces adjacency, next to a bought plot.
	/// </summary>
	public bool CanExpand(ProtoLandExpansion expansion)
	{
		if (expansion == null || IsPurchased(expansion.id) || IsHardLocked(expansion))
		{
			return false;
		}
		return !expansion.enforceAdjacency || IsPurchased(BuildKey(expansion.x - 1, expansion.y)) || IsPurchased(BuildKey(expansion.x + 1, expansion.y))
			|| IsPurchased(BuildKey(expansion.x, expansion.y - 1)) || IsPurchased(BuildKey(expansion.x, expansion.y + 1));
	}

	public bool IsOnSale(ProtoLandExpansion expansion)
	{
		return ExpansionSaleActive && LandExpansionSale.Instance.LandsOnSale.Contains(expansion.id);
	}

	/// <summary>
	/// The plot's cost: its coins and its parts, each cut by the sale's discount (rounded up) while
	/// the plot is on sale.
	/// </summary>
	public KeyValuePair<string, int>[] GetCost(ProtoLandExpansion expansion)
	{
		var cost = new List<KeyValuePair<string, int>>();
		if (expansion.unlockCoins > 0)
		{
			cost.Add(new KeyValuePair<string, int>("coins", expansion.unlockCoins));
		}
		cost.AddRange(expansion.GetCostRequirements().Where(part => part.Value > 0));
		int percent = IsOnSale(expansion) ? SaleDiscountPercentage : 0;
		return cost.Select(part => new KeyValuePair<string, int>(part.Key, Mathf.CeilToInt(part.Value * (100 - percent) / 100f))).ToArray();
	}

	/// <summary>
	/// Takes the plot's cost and unlocks it, rolling its loot table; refused (false, nothing taken)
	/// when it can't be bought or the player lacks the cost. The fifth plot bought on a sale opens
	/// the sale's reward dialog.
	/// </summary>
	public bool PurchaseExpansion(ProtoLandExpansion expansion)
	{
		if (!CanExpand(expansion) || !InventoryHelper.DeductRequirements(GetCost(expansion), InventoryHelper.Currency, "land_expansion", 0))
		{
			return false;
		}
		bool onSale = IsOnSale(expansion);
		_purchased.Add(expansion.id);
		LandExpansionSale.Instance.LandsOnSale.Remove(expansion.id);
		if (!string.IsNullOrEmpty(expansion.lootTableId) && SVProtoDatabase.GetDataByTypeAndId<ProtoLootTable>(expansion.lootTableId) != null)
		{
			foreach (BaseReward reward in LootTableManager.Instance.RollRewards(expansion.lootTableId))
			{
				(reward as IGrantableReward)?.Grant(false);
			}
		}
		StatManager.Instance.TrackCount("game_actions", "land_expansion", expansion.id, onSale ? "sale" : null);
		if (onSale)
		{
			TotalPurchasedOnSale++;
			if (TotalPurchasedOnSale == UNLOCKED_SALE_REWARD_COUNT && !HasRewardCollected)
			{
				SVUIManager.Instance.OpenCustomDialog<LandExpansionSaleRewardDialog>();
			}
		}
		SVGameManager.RequestSaveUserBlob();
		return true;
	}

	/// <summary>
	/// A tap on a plot not yet bought asks the player to buy it for its cost (true: the tap is
	/// handled), or, on the plot whose pollution is highlighted, takes out the gloom vacuum over it;
	/// a bought plot leaves the tap to what stands on it (false).
	/// </summary>
	public bool OnTapWorld(ProtoLandExpansion expansion)
	{
		if (expansion == null || IsPurchased(expansion.id))
		{
			return false;
		}
		if (expansion.id == HighlightedPollution)
		{
			return GloomVacuumController.Instance.EnterInteractionMode(GloomVacuumController.ToolItem, 0, gameObject, false, null);
		}
		if (!CanExpand(expansion))
		{
			ToasterHelper.ShowInfoToaster(expansion.customErrorText ?? "LandExpansion_Locked");
			return true;
		}
		SVGenericMultifunctionDialog dialog = SVGenericMultifunctionDialog.OpenLocalized("LandExpansion_Title", expansion.customPurchaseText ?? "LandExpansion_Body", "LandExpansion_Buy", "LandExpansion_Cancel");
		dialog.SetLocReplacements(new Dictionary<string, object> { { "cost", string.Join(", ", GetCost(expansion).Select(part => part.Value + " " + part.Key)) } });
		dialog.DismissOnAnyButton = true;
		dialog.SetButtonCallbacks(() => PurchaseExpansion(expansion), null);
		return true;
	}

	/// <summary>The plot whose pollution is shown highlighted, or null.</summary>
	public string HighlightedPollution { get; private set; }

	/// <summary>Shows the plot's pollution highlighted; an id of no plot clears the highlight.</summary>
	public void HighlightPollution(string id)
	{
		HighlightedPollution = GetLandExpansion(id) == null ? null : id;
	}

	/// <summary>The gloom vacuum used on the highlighted plot clears its gloom: the plot is the player's, free.</summary>
	public bool OnInteract(string tool)
	{
		if (tool != GloomVacuumController.ToolItem || HighlightedPollution == null || IsPurchased(HighlightedPollution))
		{
			return false;
		}
		_purchased.Add(HighlightedPollution);
		HighlightedPollution = null;
		SVGameManager.RequestSaveUserBlob();
		return true;
	}

	/// <summary>Unlocks, free, every plot not yet bought that holds the point of interest; gives how many.</summary>
	public int UnlockExpansionsForPOI(string poi)
	{
		int count = 0;
		foreach (ProtoLandExpansion expansion in SVProtoDatabase.GetSODictionaryByType<ProtoLandExpansion>(true).Values.OfType<ProtoLandExpansion>())
		{
			if (expansion.dc_plotContains == poi && _purchased.Add(expansion.id))
			{
				count++;
			}
		}
		SVGameManager.RequestSaveUserBlob();
		return count;
	}

	private static long SaleSetting(string id)
	{
		return SVProtoDatabase.GetSettingOrDefault(id, 0);
	}

	public bool ExpansionSaleActive
	{
		get { return NetStatus.ServerTime >= SaleSetting("LandExpansionSaleStart") && NetStatus.ServerTime < SaleSetting("LandExpansionSaleEnd"); }
	}

	public long TimeLeft
	{
		get { return ExpansionSaleActive ? SaleSetting("LandExpansionSaleEnd") - NetStatus.ServerTime : 0; }
	}

	public int SaleDiscountPercentage
	{
		get { return ExpansionSaleActive ? (int)SaleSetting("LandExpansionSaleDiscount") : 0; }
	}

	public bool isEligibleForSale
	{
		get { return LandExpansionSale.Instance.LandsOnSale.Count > 0; }
	}

	public bool IsEligibleForRewards
	{
		get { return !HasRewardCollected; }
	}

	/// <summary>
	/// While the sale runs, puts on sale the plots its kinds (the setting LandExpansionSaleTypes,
	/// names of LandExpansionSale.SaleTypes) choose; a new sale starts its count and reward anew.
	/// Once it ends, nothing is on sale.
	/// </summary>
	public void SetupExpansionSale()
	{
		LandExpansionSale.Instance.Clear();
		ExpansionSaleSetupComplete = false;
		if (!ExpansionSaleActive)
		{
			return;
		}
		long start = SaleSetting("LandExpansionSaleStart");
		if (start != _saleStart)
		{
			_saleStart = start;
			TotalPurchasedOnSale = 0;
			HasRewardCollected = false;
			SVGameManager.RequestSaveUserBlob();
		}
		ProtoSetting types = SVProtoDatabase.GetSetting("LandExpansionSaleTypes");
		foreach (string type in (types == null ? "Neighbour" : types.stringValue).Split(','))
		{
			LandExpansionSale.Instance.AddSaleType((LandExpansionSale.SaleTypes)System.Enum.Parse(typeof(LandExpansionSale.SaleTypes), type.Trim()));
		}
		LandExpansionSale.Instance.LandsOnSale.ExceptWith(_purchased);
		ExpansionSaleSetupComplete = true;
	}

	/// <summary>The plot on sale with the lowest id, or null.</summary>
	public ProtoLandExpansion FirstLandOnSale()
	{
		return GetLandExpansion(LandExpansionSale.Instance.LandsOnSale.OrderBy(id => id).FirstOrDefault());
	}

	public long GetlastTimeExpansionsalewatch()
	{
		return _lastTimeExpansionSaleWatch;
	}

	public void SetlastTimeExpansionsalewatch(long time)
	{
		_lastTimeExpansionSaleWatch = time;
		SVGameManager.RequestSaveUserBlob();
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var purchased = new BlobSaveList();
		foreach (string id in _purchased)
		{
			purchased.Add(id);
		}
		var data = new BlobSaveDictionary();
		data.Add("purchased", purchased);
		data.Add("saleStart", _saleStart);
		data.Add("salePurchased", TotalPurchasedOnSale);
		data.Add("saleRewardCollected", HasRewardCollected);
		data.Add("saleWatched", _lastTimeExpansionSaleWatch);
		return data;
	}

	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		_purchased.Clear();
		var purchased = membersAndValues.GetOrDefault<List<object>>("purchased", null);
		if (purchased != null)
		{
			_purchased.UnionWith(purchased.Select(id => id.ToString()));
		}
		_saleStart = membersAndValues.GetOrDefault("saleStart", 0L);
		TotalPurchasedOnSale = membersAndValues.GetOrDefault("salePurchased", 0);
		HasRewardCollected = membersAndValues.GetOrDefault("saleRewardCollected", false);
		_lastTimeExpansionSaleWatch = membersAndValues.GetOrDefault("saleWatched", 0L);
	}
}
