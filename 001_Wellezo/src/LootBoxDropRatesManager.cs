/*
 * Loads a table of loot drop-rate links from a server setting once experiments are ready, and
 * opens the matching link in a web view after the user confirms. Awake subscribes to the
 * experiment event. Its handler fills dropRatesToShow once, and only when the drop-rate experiment
 * variant is above zero. getLinkForKey and openUrlForKey then read that table and return nothing
 * while the feature is off.
 */
using System.Collections.Generic;
using UnityEngine;

public class LootBoxDropRatesManager : MonoBehaviour
{
	public static LootBoxDropRatesManager Instance;

	private bool isInitialized;

	private const string EOS_SETTING_LOOT_BOX_DROP_RATES = "LootBoxDropRates";

	private const string LOOT_BOX_DROP_RATES_EXPERIMENT = "tt_loot_boxes_drop_rates";

	public const string LOOT_BOX_BOTTLE_DROP_RATE = "BottleDropRates";

	public const string GOC_DROP_RATE = "GocDropRates";

	public const string LOOT_POI_DROP_RATE = "POIDropRates";

	public const string WRR_BOOST_DROP_RATE = "WRRBoostDropRates";

	private Dictionary<string, string> dropRatesToShow = new Dictionary<string, string>();

	public LootBoxDropRatesManager()
	{
		// Only an instance of exactly this type, not a subclass, becomes the static Instance.
		if (base.GetType() == typeof(LootBoxDropRatesManager))
		{
			Instance = this;
		}
	}

	public void Awake()
	{
		EosManager.Instance.ExperimentsInitialized += EOSMananger_ExperimentsIntialized;
	}

	private void OnDestroy()
	{
		Instance = null;
		EosManager.Instance.ExperimentsInitialized -= EOSMananger_ExperimentsIntialized;
	}

	public bool isFeatureOn()
	{
		return EosManager.Instance.GetExperimentVariantAsInt("tt_loot_boxes_drop_rates") > 0;
	}

	private void EOSMananger_ExperimentsIntialized()
	{
		// isInitialized stops a second event from adding the same keys again, which Dictionary.Add
		// would reject with an exception.
		if (isInitialized || !isFeatureOn())
		{
			return;
		}
		Dictionary<string, object> dictionary = (Dictionary<string, object>)Legacy.Wellezo.Dravalin.ZMiniJSON.Json.Deserialize((string)SVProtoDatabase.GetSetting("LootBoxDropRates"));
		if (dropRatesToShow != null && dictionary != null)
		{
			Dictionary<string, object> value = new Dictionary<string, object>();
			// The setting's JSON nests the table under its own LootBoxDropRates key, and each
			// value is stored as its string form.
			if (dictionary.TryGetValueOfType<Dictionary<string, object>>("LootBoxDropRates", out value))
			{
				foreach (KeyValuePair<string, object> item in value)
				{
					dropRatesToShow.Add(item.Key.ToString(), item.Value.ToString());
				}
			}
		}
		isInitialized = true;
	}

	public string getLinkForKey(string key)
	{
		string result = null;
		if (isFeatureOn() && dropRatesToShow.ContainsKey(key))
		{
			result = dropRatesToShow[key];
		}
		return result;
	}

	public void openUrlForKey(string key)
	{
		// When offline, a toaster is shown and no link is looked up.
		if (!NetStatus.IsOnline())
		{
			ToasterHelper.ShowMDSToaster(5f);
		}
		else if (getLinkForKey(key) != null)
		{
			VisitWebUrl(getLinkForKey(key));
		}
	}

	private void VisitWebUrl(string url)
	{
		SVGenericMultifunctionDialog confirmDialog = SVGenericMultifunctionDialog.OpenLocalized("GameSettings_ExitingAppConfirmTitle", "GameSettings_ExitingAppConfirmBody", "GameSettings_ExitingAppConfirmButton", "GameSettings_ExitingAppCancelButton");
		// Only the confirm button gets a callback; it opens the URL captured from this call and
		// then closes the dialog.
		confirmDialog.SetButtonCallbacks(delegate
		{
			SVPlugin.OpenWebView(url);
			confirmDialog.Close();
		}, null);
		confirmDialog.HardwareBackButtonIndex = 1;
		confirmDialog.DismissOnFocusOutside = true;
	}
}
