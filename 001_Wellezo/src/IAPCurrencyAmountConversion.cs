/*
 * Rescales the soft currency amount of each in-app purchase by player level and experiment
 * variant. Its initializer is registered with SVStartupManager together with the ExperimentManager
 * type, and it does nothing in visit mode. It records each purchase's original soft currency
 * amount, waits until the level is nonzero, converts, and converts again on every level-up.
 * Experiment overrides that touch a recorded purchase's soft currency entry refresh the recorded
 * base and trigger a reconversion. Every conversion starts from the recorded base rather than the
 * current amount, so repeated conversions do not compound.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class IAPCurrencyAmountConversion : MonoBehaviour
{
public const string CURRENCY_AMOUNTS_FIELD_NAME = "currencyAmounts";

	public const char CURRENCY_AMOUNTS_FIELDS_SEPARATOR = '.';

	public const string CURRENCY_AMOUNTS_FIELDS_KEY = "key";

	public const string CURRENCY_AMOUNTS_FIELDS_VALUE = "value";

	/// <summary>
	/// Original soft currency amount per purchase, keyed by the purchase object. Purchases with no
	/// soft currency entry have no key here.
	/// </summary>
	private Dictionary<ProtoInAppPurchase, int> _baseCoinAmounts = new Dictionary<ProtoInAppPurchase, int>();

	private void Awake()
	{
		SVStartupManager.AddInitializer(Initialize, typeof(ExperimentManager));
		GameExperimentOverrideManager.OnOverrodeValue += OnOverrodeValue;
	}

	/// <summary>
	/// fieldName is expected as "currencyAmounts.&lt;index&gt;.&lt;key or value&gt;". Only
	/// purchases that already have a recorded base are considered. For example,
	/// "currencyAmounts.2.value" on a purchase whose entry 2 is keyed to the soft currency re-reads
	/// entry 2's current value as the new base.
	/// </summary>
	public void OnOverrodeValue(string id, string path, string overrideValue, string fieldName)
	{
		if (_baseCoinAmounts == null)
		{
			SVDebugLog.SplunkLog("%GPL% IAPCurrencyAmountConversion.OnOverrodeValue Base coin amounts was null - was a try to use OnOverrodeValue before initialization has completed, and should crash", string.Empty, string.Empty, false);
		}
		bool converted = false;
		ProtoInAppPurchase iap = SVProtoDatabase.GetDataByTypeAndId<ProtoInAppPurchase>(id);
		if (iap != null && _baseCoinAmounts.ContainsKey(iap) && fieldName.StartsWith("currencyAmounts"))
		{
			// The +1 skips the separator that follows the prefix, leaving for example "2.value".
			string fieldsText = fieldName.Substring("currencyAmounts".Length + 1);
			string[] currencyAmountsFields = fieldsText.Split('.');
			if (currencyAmountsFields.Length != 2)
			{
				SVDebugLog.SplunkLog("%GPL% IAPCurrencyAmountConversion.OnOverrodevalue currencyAmountsFields.Length=" + currencyAmountsFields.Length + "!=2 id=" + id + " path=" + path + " overrideValue=" + overrideValue + " fieldName=" + fieldName, string.Empty, string.Empty, false);
			}
			else
			{
				int index;
				// When parsing fails, the failure is only logged, and TryParse leaves index at 0,
				// so the checks below use entry 0.
				if (!int.TryParse(currencyAmountsFields[0], out index))
				{
					SVDebugLog.SplunkLog("%GPL% IAPCurrencyAmountConversion.OnOverrodevalue currencyAmountsFields[0]=" + currencyAmountsFields[0] + " not int id=" + id + " path=" + path + " overrideValue=" + overrideValue + " fieldName=" + fieldName, string.Empty, string.Empty, false);
				}
				// The base is reset in two cases: a key override that switches an entry to the
				// soft currency, or a value override on an entry that is already keyed to it.
				if (currencyAmountsFields[1] == "key" && overrideValue == (string)SVProtoDatabase.GetSetting("SoftCostCurrency"))
				{
					_baseCoinAmounts[iap] = iap.currencyAmounts[index].Value;
					converted = true;
				}
				if (currencyAmountsFields[1] == "value" && iap.currencyAmounts[index].Key == (string)SVProtoDatabase.GetSetting("SoftCostCurrency"))
				{
					_baseCoinAmounts[iap] = iap.currencyAmounts[index].Value;
					converted = true;
				}
			}
		}
		if (converted)
		{
			ConvertCurrencyAmounts();
		}
	}

	private IEnumerator Initialize()
	{
		if (!SVGameManager.VisitMode)
		{
			// Only the first soft currency entry of each purchase is recorded, because the loop
			// breaks after it. Dictionary.Add throws if the same purchase appears twice.
			foreach (KeyValuePair<string, ProtoInAppPurchase> iap in SVProtoDatabase.GetDataByType<ProtoInAppPurchase>(true))
			{
				for (int i = 0; i < iap.Value.currencyAmounts.Length; i++)
				{
					KeyValuePair<string, int> kvp = iap.Value.currencyAmounts[i];
					if (kvp.Key == (string)SVProtoDatabase.GetSetting("SoftCostCurrency"))
					{
						_baseCoinAmounts.Add(iap.Value, kvp.Value);
						break;
					}
				}
			}
			SVLevelManager.LevelUp += OnLevelUp;
			// A level of 0 is treated as not yet loaded, so the coroutine polls once per frame
			// until the level is nonzero.
			StartCoroutine(WaitToDoInitialConversion());
		}
		yield break;
	}

	private IEnumerator WaitToDoInitialConversion()
	{
		while (SVLevelManager.Instance.Level == 0)
		{
			yield return null;
		}
		ConvertCurrencyAmounts();
	}

	private void OnDestroy()
	{
		SVLevelManager.LevelUp -= OnLevelUp;
		GameExperimentOverrideManager.OnOverrodeValue -= OnOverrodeValue;
	}

	private void OnLevelUp(SVLevelManager m, ProtoLevel l)
	{
		ConvertCurrencyAmounts();
	}

	private void ConvertCurrencyAmounts()
	{
		int level = SVLevelManager.Instance.Level;
		foreach (ProtoInAppPurchase iap in SVProtoDatabase.GetDataByType<ProtoInAppPurchase>(true).Values)
		{
			// Builds a new array and assigns it at the end. Entries in other currencies are copied
			// as they are.
			KeyValuePair<string, int>[] convertedAmounts = new KeyValuePair<string, int>[iap.currencyAmounts.Length];
			for (int i = 0; i < iap.currencyAmounts.Length; i++)
			{
				KeyValuePair<string, int> kvp = iap.currencyAmounts[i];
				if (kvp.Key == (string)SVProtoDatabase.GetSetting("SoftCostCurrency"))
				{
					// A soft currency entry with no recorded base leaves that slot as a default
					// pair, with a null key and 0.
					if (!_baseCoinAmounts.ContainsKey(iap))
					{
						continue;
					}
					int baseAmount = _baseCoinAmounts[iap];
					int convertedAmount = CoinGrantMultiplierFunction(level, baseAmount);
					convertedAmounts[i] = new KeyValuePair<string, int>(kvp.Key, convertedAmount);
				}
				else
				{
					convertedAmounts[i] = kvp;
				}
			}
			iap.currencyAmounts = convertedAmounts;
		}
	}

	/// <summary>
	/// Computes amount = exp(CoinExpMultiplier × level) × variant × base, with level capped at
	/// CoinExpLevelMax, then rounds to the nearest 50. For example, with a multiplier of 0.1, level
	/// 10, variant 1.0 and base 100, e^1 ≈ 2.718 gives 271; 271/50 = 5.42 rounds to 5, which gives
	/// 250.
	/// </summary>
	public static int CoinGrantMultiplierFunction(int level, int baseAmount)
	{
		int levelMax = (int)SVProtoDatabase.GetSetting("CoinExpLevelMax");
		double expMultiplier = double.Parse((string)SVProtoDatabase.GetSetting("CoinExpMultiplier"), CultureInfo.InvariantCulture);
		if (level > levelMax)
		{
			level = levelMax;
		}
		double variantMultiplier = 1.0;
		int exponentLevel = 1;
		// Variants 0 and 1 use a multiplier of 1.0, and variants 2, 3 and 4 use 0.7, 1.5 and 2.0.
		// Any other variant keeps exponentLevel at 1 whatever the level.
		switch (EosManager.Instance.GetExperimentVariantAsInt("tt_iap_coinmultipliers"))
		{
		case 0:
		case 1:
			variantMultiplier = 1.0;
			exponentLevel = level;
			break;
		case 2:
			variantMultiplier = 0.7;
			exponentLevel = level;
			break;
		case 3:
			variantMultiplier = 1.5;
			exponentLevel = level;
			break;
		case 4:
			variantMultiplier = 2.0;
			exponentLevel = level;
			break;
		}
		int amount = (int)(Math.Exp(expMultiplier * (double)exponentLevel) * variantMultiplier * (double)baseAmount);
		double roundingSteps = (double)amount / 50.0;
		// Math.Round rounds midpoints to even by default. For example, 125/50 = 2.5 becomes 2,
		// which gives 100.
		double roundedSteps = Math.Round(roundingSteps);
		amount = (int)(roundedSteps * 50.0);
		// A positive base never converts to 0. For example, a raw amount of 20 gives 0.4, which
		// rounds to 0 and is then raised to 50.
		if (baseAmount > 0 && amount == 0)
		{
			amount = 50;
		}
		return amount;
	}

	/// <summary>
	/// Expression-function form of CoinGrantMultiplierFunction that takes exactly the two arguments
	/// (level, baseAmount) and converts each to int. In an editor evaluation context it returns the
	/// base unchanged.
	/// </summary>
	public static object applyCoinGrantMultiplier(ProtoExpressionEvalContext evalContext, object[] args)
	{
		ProtoExpression.CheckArgCount("applyCoinGrantMultiplier", args, "level", "baseAmount");
		int level = Convert.ToInt32(args[0]);
		int baseAmount = Convert.ToInt32(args[1]);
		if (evalContext.IsEditor)
		{
			return baseAmount;
		}
		return CoinGrantMultiplierFunction(level, baseAmount);
	}
}
