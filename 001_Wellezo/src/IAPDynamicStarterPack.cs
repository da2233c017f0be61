/*
 * Chooses the escalating starter pack shown to a player who has never paid, and saves that
 * progress in the user blob. The escalation clock starts the first time a starter pack card is
 * viewed. From then on, GetCurrentStarterPack advances an escalation number on timers. Once all
 * escalations have passed, it walks a reset-step sequence that shifts an offset and can switch the
 * pricing tier. The escalation number plus the offset indexes into the starter pack group that
 * matches the pricing tier and discount. isNextStarterPackDifferent repeats the same steps on
 * local copies, without the timers, to preview the next pack.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Wellezo.Payments.IAP;
using UnityEngine;


public sealed class IAPDynamicStarterPack : MonoBehaviour, IUserBlobCallbacksSimple, IUserBlobCallbacksBase, IUserBlobCallbacks2
{
	public static IAPDynamicStarterPack Instance;

	public string starterPackId = string.Empty;

	/// <summary>
	/// Unix seconds when the current period began. A value of 0 means no starter pack has been
	/// viewed yet, which blocks escalation.
	/// </summary>
	private long _starterEscalationStartTime;

	private int _starterEscalationNumber;

	/// <summary>
	/// Added to the escalation number to form the pack index. Reset steps set it negative to return
	/// to earlier packs.
	/// </summary>
	private int _starterEscalationOffset;

	/// <summary>
	/// Static reset step, from 0 to 4. Step 4 is terminal: its case changes nothing.
	/// </summary>
	public static int _starterResetStep = 0;

	private bool _starterChangePricing;

	private bool _escalationCycleDone;

	/// <summary>
	/// Static end of the current period. This class only sets it and saves it.
	/// </summary>
	public static long _starterEscalationEndTime;

	private List<IAPDynamicGroup> _starterPackGroups;

	public static string oldStarterId = string.Empty;

	public static bool hudShow = true;

	public IAPDynamicStarterPack()
	{
		Instance = this;
	}

	private void Start()
	{
		IAPManager.ViewPackage += HandleViewPackage;
	}

	private void OnDestroy()
	{
		IAPManager.ViewPackage -= new System.Action<ProtoInAppPurchase>(HandleViewPackage);
		Instance = null;
	}

	public void Awake()
	{
		// Registers with SVGameManager's user blob; the callbacks are GetBlobDataToSave and
		// RestoreFromBlobData.
		SVGameManager.Instance.RegisterComponentForUserBlob(this, null, false);
	}

	/// <summary>
	/// Calls to this method are compiled only when UNITY_EDITOR is defined.
	/// </summary>
	[Conditional("UNITY_EDITOR")]
	public static void Trace(string format, params object[] args)
	{
	}

	private static bool Starter_Enabled()
	{
		return SVProtoDatabase.GetSetting("BuyPage_EscalatingStarterPack_OnOff").expressionValue.EvaluateOrDefault(false);
	}

	private static int Starter_NumEscalations()
	{
		return (int)SVProtoDatabase.GetSetting("BuyPage_Starter_NumEscalations");
	}

	private static int Starter_Pricing()
	{
		int pricing = (int)SVProtoDatabase.GetSetting("BuyPage_Starter_Pricing");
		return Mathf.Clamp(pricing, 0, 2);
	}

	private static int Starter_CooldownSeconds()
	{
		int cooldownHours = (int)SVProtoDatabase.GetSetting("BuyPage_Starter_CooldownHours");
		// Converts hours to seconds, treating negative values as 0. For example, 24 hours gives
		// 86400.
		return Mathf.Max(cooldownHours, 0) * 3600;
	}

	private static int Starter_Discount()
	{
		int discount = (int)SVProtoDatabase.GetSetting("BuyPage_Starter_Discount");
		return Mathf.Clamp(discount, 50, 100);
	}

	private static bool Starter_ResetOnOff()
	{
		int resetOnOff = (int)SVProtoDatabase.GetSetting("BuyPage_Starter_ResetOnOff");
		return resetOnOff > 0;
	}

	/// <summary>
	/// The groups are cached on the first call and never refreshed. A group matches on its first
	/// pack's pricing and discount, and only the first matching group is used. An out-of-range
	/// escalation returns null instead of clamping.
	/// </summary>
	private ProtoInAppPurchase FindStarterPack(int pricing, int discount, int escalation)
	{
		if (_starterPackGroups == null)
		{
			_starterPackGroups = IAPDynamicGroup.FindGroups(IAPCardType.StarterPack);
		}
		foreach (IAPDynamicGroup starterPackGroup in _starterPackGroups)
		{
			ProtoInAppPurchase firstPack = starterPackGroup.iaps.FirstOrDefault();
			if (firstPack.dynamicPricing == pricing && firstPack.dynamicDiscount == discount)
			{
				if (escalation >= 0 && escalation < starterPackGroup.iaps.Count)
				{
					return starterPackGroup.iaps[escalation];
				}
				return null;
			}
		}
		return null;
	}

	public ProtoInAppPurchase GetCurrentStarterPack()
	{
		// Any recorded purchase disqualifies the player, and the saved id is replaced with a
		// marker value.
		if (PlayerPurchaseTracker.Instance.getLastTransactionTimestamp() != 0)
		{
			starterPackId = "NOTAPPLICABLEASPAYER";
			SVGameManager.RequestSaveUserBlob();
			return null;
		}
		bool resetEnabled = Starter_ResetOnOff();
		int discount = Starter_Discount();
		int numEscalations = Starter_NumEscalations();
		// When the feature is off, this returns a fixed pack without touching any escalation state
		// or checking requirements.
		if (!Starter_Enabled())
		{
			string defaultPackId = "starterpack_01";
			return SVProtoDatabase.GetDataByTypeAndId<ProtoInAppPurchase>(defaultPackId);
		}
		// Pricing 0 uses tier 1 with the configured discount, and pricing 1 uses tier 2. Pricing 2
		// forces a discount of 100 and uses tier 1 until _starterChangePricing is set, then tier
		// 2.
		int pricing = Starter_Pricing();
		int pricingTier = 1;
		if (pricing == 1)
		{
			pricingTier = 2;
		}
		if (pricing == 2)
		{
			discount = 100;
			if (_starterChangePricing)
			{
				pricingTier = 2;
			}
		}
		// Each period lasts one day, except the first one (escalation 0), which uses the cooldown
		// setting unless pricing is 2.
		int escalationSeconds = 86400;
		if (_starterEscalationNumber == 0 && pricing != 2)
		{
			escalationSeconds = Starter_CooldownSeconds();
		}
		if (_starterEscalationNumber < numEscalations)
		{
			// Advances at most one escalation per call and restarts the timer from now, so after a
			// long absence the player still moves only one pack at a time.
			if (_starterEscalationStartTime > 0 && SVTime.CurrentUnix() >= _starterEscalationStartTime + escalationSeconds)
			{
				_starterEscalationStartTime = SVTime.CurrentUnix();
				_starterEscalationEndTime = _starterEscalationStartTime + escalationSeconds;
				_starterEscalationNumber++;
				SVGameManager.RequestSaveUserBlob();
			}
		}
		else
		{
			// After the last escalation, step 0 waits one day and, if reset is enabled, steps back
			// one pack. Step 1 waits two days and then returns to the last pack.
			if (_starterEscalationNumber > numEscalations)
			{
				_starterEscalationNumber = numEscalations;
				SVGameManager.RequestSaveUserBlob();
			}
			switch (_starterResetStep)
			{
			case 0:
				if (numEscalations > 0 && SVTime.CurrentUnix() >= _starterEscalationStartTime + 86400)
				{
					_starterEscalationStartTime = SVTime.CurrentUnix();
					_starterEscalationEndTime = _starterEscalationStartTime + escalationSeconds;
					if (resetEnabled)
					{
						_starterEscalationOffset = -1;
					}
					else
					{
						_starterEscalationOffset = 0;
					}
					_starterResetStep = 1;
					SVGameManager.RequestSaveUserBlob();
				}
				break;
			case 1:
				if (SVTime.CurrentUnix() >= _starterEscalationStartTime + 172800)
				{
					_starterEscalationStartTime = SVTime.CurrentUnix();
					_starterEscalationEndTime = _starterEscalationStartTime + escalationSeconds;
					_starterEscalationOffset = 0;
					_starterResetStep = 2;
					SVGameManager.RequestSaveUserBlob();
				}
				break;
			// Step 2 only restarts its timer unless pricing is 2. With pricing 2 it returns to
			// pack index 0, switches to tier 2, and either schedules a second run (step 3) or, if
			// a run has already been repeated, ends at step 4 with the offset at 0.
			case 2:
				if (SVTime.CurrentUnix() >= _starterEscalationStartTime + 86400)
				{
					_starterEscalationStartTime = SVTime.CurrentUnix();
					_starterEscalationEndTime = _starterEscalationStartTime + escalationSeconds;
					if (pricing == 2)
					{
						if (resetEnabled)
						{
							// For example, escalation number 3 gives offset -3 and index 0. The
							// number was capped at numEscalations above, so the else branch also
							// gives index 0.
							_starterEscalationOffset = -_starterEscalationNumber;
						}
						else
						{
							_starterEscalationOffset = -1 * numEscalations;
						}
						if (!_starterChangePricing && numEscalations > 0)
						{
							_starterChangePricing = true;
						// Setting the tier here applies the sale tier to this call as well; later
						// calls get it through the flag.
						pricingTier = 2;
						}
						if (!_escalationCycleDone)
						{
							_starterResetStep = 3;
						}
						else
						{
							_starterEscalationOffset = 0;
							_starterResetStep = 4;
						}
					}
					SVGameManager.RequestSaveUserBlob();
				}
				break;
			case 3:
				if (SVTime.CurrentUnix() >= _starterEscalationStartTime + 86400)
				{
					_starterEscalationStartTime = SVTime.CurrentUnix();
					_starterEscalationEndTime = _starterEscalationStartTime + escalationSeconds;
					// Restarts the escalations from 1 with _escalationCycleDone set, so the next
					// pass through step 2 ends at step 4.
					_starterEscalationNumber = 1;
					_starterEscalationOffset = 0;
					_starterResetStep = 0;
					_escalationCycleDone = true;
					SVGameManager.RequestSaveUserBlob();
				}
				break;
			case 4:
				break;
			}
		}
		// For example, escalation number 3 with offset -1 gives index 2.
		int escalation = _starterEscalationNumber + _starterEscalationOffset;
		ProtoInAppPurchase starterPack = FindStarterPack(pricingTier, discount, escalation);
		if (starterPack == null)
		{
			starterPackId = string.Empty;
			SVGameManager.RequestSaveUserBlob();
			return null;
		}
		// A pack that fails IAPManager's requirements is treated like a missing one and clears the
		// saved id.
		if (starterPack != null && IAPManager.Instance.MeetsRequirements(starterPack, 0))
		{
		}
		else
		{
			starterPackId = string.Empty;
			starterPack = null;
			SVGameManager.RequestSaveUserBlob();
		}
		if (starterPack != null)
		{
			if (starterPack.id != starterPackId)
			{
				oldStarterId = starterPackId;
				starterPackId = starterPack.id;
				// Only a change from a nonempty previous id sets hudShow and raises the
				// notification. The first assignment from empty is silent.
				if (oldStarterId != string.Empty)
				{
					hudShow = true;
					SVGameManager.RequestSaveUserBlob();
					SVGameNotifications.RaiseStarterPackChanged();
				}
			}
			SVGameManager.RequestSaveUserBlob();
		}
		return starterPack;
	}

	/// <summary>
	/// Runs the same steps as GetCurrentStarterPack on local copies, as if every pending timer had
	/// already expired, so no saved field changes. Returns true only if the previewed pack exists,
	/// meets requirements and differs from the saved id.
	/// </summary>
	public bool isNextStarterPackDifferent()
	{
		if (PlayerPurchaseTracker.Instance.getLastTransactionTimestamp() != 0)
		{
			return false;
		}
		bool resetEnabled = Starter_ResetOnOff();
		int discount = Starter_Discount();
		int numEscalations = Starter_NumEscalations();
		if (!Starter_Enabled())
		{
			return false;
		}
		int pricing = Starter_Pricing();
		int pricingTier = 1;
		if (pricing == 1)
		{
			pricingTier = 2;
		}
		if (pricing == 2)
		{
			discount = 100;
			if (_starterChangePricing)
			{
				pricingTier = 2;
			}
		}
		long starterEscalationStartTime = _starterEscalationStartTime;
		int starterEscalationNumber = _starterEscalationNumber;
		int starterEscalationOffset = _starterEscalationOffset;
		int starterResetStep = _starterResetStep;
		bool starterChangePricing = _starterChangePricing;
		bool escalationCycleDone = _escalationCycleDone;
		string savedStarterPackId = starterPackId;
		long starterEscalationEndTime = _starterEscalationEndTime;
		int escalationSeconds = 86400;
		if (starterEscalationNumber == 0 && pricing != 2)
		{
			escalationSeconds = Starter_CooldownSeconds();
		}
		if (starterEscalationNumber < numEscalations)
		{
			if (starterEscalationStartTime > 0)
			{
				// Unlike GetCurrentStarterPack, this does not check elapsed time; it only needs
				// the clock to have started.
				starterEscalationStartTime = SVTime.CurrentUnix();
				starterEscalationEndTime = starterEscalationStartTime + escalationSeconds;
				starterEscalationNumber++;
			}
		}
		else
		{
			if (starterEscalationNumber > numEscalations)
			{
				starterEscalationNumber = numEscalations;
			}
			switch (starterResetStep)
			{
			case 0:
				if (numEscalations > 0)
				{
					starterEscalationStartTime = SVTime.CurrentUnix();
					starterEscalationEndTime = starterEscalationStartTime + escalationSeconds;
					if (resetEnabled)
					{
						starterEscalationOffset = -1;
					}
					else
					{
						starterEscalationOffset = 0;
					}
					starterResetStep = 1;
				}
				break;
			case 1:
				starterEscalationStartTime = SVTime.CurrentUnix();
				starterEscalationEndTime = starterEscalationStartTime + escalationSeconds;
				starterEscalationOffset = 0;
				starterResetStep = 2;
				break;
			case 2:
				starterEscalationStartTime = SVTime.CurrentUnix();
				starterEscalationEndTime = starterEscalationStartTime + escalationSeconds;
				if (pricing == 2)
				{
					if (resetEnabled)
					{
						starterEscalationOffset = -starterEscalationNumber;
					}
					else
					{
						starterEscalationOffset = -1 * numEscalations;
					}
					if (!starterChangePricing && numEscalations > 0)
					{
						starterChangePricing = true;
						pricingTier = 2;
					}
					if (!escalationCycleDone)
					{
						starterResetStep = 3;
					}
					else
					{
						starterEscalationOffset = 0;
						starterResetStep = 4;
					}
				}
				break;
			case 3:
				starterEscalationStartTime = SVTime.CurrentUnix();
				starterEscalationEndTime = starterEscalationStartTime + escalationSeconds;
				starterEscalationNumber = 1;
				starterEscalationOffset = 0;
				starterResetStep = 0;
				escalationCycleDone = true;
				break;
			case 4:
				break;
			}
		}
		int escalation = starterEscalationNumber + starterEscalationOffset;
		ProtoInAppPurchase starterPack = FindStarterPack(pricingTier, discount, escalation);
		if (starterPack == null)
		{
			return false;
		}
		if (starterPack != null && IAPManager.Instance.MeetsRequirements(starterPack, 0))
		{
			if (starterPack.id != starterPackId)
			{
				return true;
			}
			return false;
		}
		return false;
	}

	public static void resethudShow()
	{
		hudShow = false;
		SVGameManager.RequestSaveUserBlob();
	}

	public bool doesNextStarterPackExist()
	{
		bool isDifferent = isNextStarterPackDifferent();
		// Reset step 4 is final, so this reports no next pack there even when the preview differs.
		return _starterResetStep != 4 && isDifferent;
	}

	public int GetEscalation()
	{
		// Calls GetCurrentStarterPack first, so the returned index reflects any advance that was
		// due. That call can change state and request a save.
		if (GetCurrentStarterPack() != null)
		{
			return _starterEscalationNumber + _starterEscalationOffset;
		}
		return 0;
	}

	public bool IsOnSale()
	{
		int pricing = Starter_Pricing();
		// Counts as a sale only under pricing 2 after the switch to tier 2.
		return pricing == 2 && _starterChangePricing;
	}

	public string GetOldPrice()
	{
		string result = string.Empty;
		// Uses the first pack of the tier-1, discount-100 group as the reference price. Returns
		// empty if that pack or its store item is not found.
		ProtoInAppPurchase starterPack = FindStarterPack(1, 100, 0);
		if (starterPack != null)
		{
			PurchasableItem purchasableItem;
			if (InAppPurchasePackage.instance.InAppPurchaser.PurchasableItemsById.TryGetValue(starterPack.itemCode, out purchasableItem))
			{
				result = purchasableItem.DisplayPrice;
			}
		}
		return result;
	}

	private void HandleViewPackage(ProtoInAppPurchase iap)
	{
		// Only the first starter pack view starts the clock; later views do not restart it.
		if (iap != null && iap.cardType == IAPCardType.StarterPack && _starterEscalationStartTime == 0)
		{
			_starterEscalationStartTime = SVTime.CurrentUnix();
			SVGameManager.RequestSaveUserBlob();
		}
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		BlobSaveDictionary blobSaveDictionary = new BlobSaveDictionary();
		// RestoreFromBlobData reads these same short keys, so renaming one drops that saved value.
		blobSaveDictionary.Add("es", _starterEscalationStartTime);
		blobSaveDictionary.Add("en", _starterEscalationNumber);
		blobSaveDictionary.Add("eo", _starterEscalationOffset);
		blobSaveDictionary.Add("rs", _starterResetStep);
		blobSaveDictionary.Add("cp", _starterChangePricing);
		blobSaveDictionary.Add("ed", _escalationCycleDone);
		blobSaveDictionary.Add("spi", starterPackId);
		blobSaveDictionary.Add("hds", hudShow);
		blobSaveDictionary.Add("see", _starterEscalationEndTime);
		blobSaveDictionary.Add("osi", oldStarterId);
		return blobSaveDictionary;
	}

	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		// A missing key keeps the field's current value.
		_starterEscalationStartTime = membersAndValues.GetOrDefault("es", _starterEscalationStartTime);
		_starterEscalationNumber = membersAndValues.GetOrDefault("en", _starterEscalationNumber);
		_starterEscalationOffset = membersAndValues.GetOrDefault("eo", _starterEscalationOffset);
		_starterResetStep = membersAndValues.GetOrDefault("rs", _starterResetStep);
		_starterChangePricing = membersAndValues.GetOrDefault("cp", _starterChangePricing);
		_escalationCycleDone = membersAndValues.GetOrDefault("ed", _escalationCycleDone);
		starterPackId = membersAndValues.GetOrDefault("spi", starterPackId);
		hudShow = membersAndValues.GetOrDefault("hds", hudShow);
		_starterEscalationEndTime = membersAndValues.GetOrDefault("see", _starterEscalationEndTime);
		oldStarterId = membersAndValues.GetOrDefault("osi", oldStarterId);
	}
}
