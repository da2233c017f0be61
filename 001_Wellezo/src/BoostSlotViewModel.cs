/*
 * Backs a single boost slot in the UI. Initialize keeps the first model argument only when it is a
 * ProtoBoost. Every getter reads from that stored boost and returns 0, an empty string, null or
 * false when no boost was stored. Price and duration come from the boost itself, names and icons
 * from SVProtoDatabase lookups, and counts and activation rules from BoostManager. OnPurchaseClick
 * buys the boost, schedules an expiry notification for the "Bingo" type, and then asks the parent
 * BoostViewModel to close.
 */
using System;
using Com.Cymetec.ClientFramework;
using UnityEngine;
using Wellezo.Core.Util;
using Wellezo.Dravalin.Log;

public class BoostSlotViewModel : ViewModelBase
{
	private const int REQUIRED_ARGUMENT_COUNT = 1;
	
	private const string HARD_CURRENCY_SETTING_KEY = "HardCostCurrency";

	private ProtoBoost _protoBoost;
	
	public BoostSlotViewModel() 
	{}
	
	public override void Initialize(ViewModelBase parent, params object[] models) 
	{
		base.Initialize(parent, models);

		// With no arguments, or a first argument of another type, _protoBoost is left untouched,
		// so a fresh instance falls back to the defaults in every getter.
		if (models.Length < REQUIRED_ARGUMENT_COUNT 
			|| !(models[REQUIRED_ARGUMENT_COUNT - 1] is ProtoBoost))
		{
			return;
		}

		_protoBoost = models[REQUIRED_ARGUMENT_COUNT - 1] as ProtoBoost;
	}

	private bool IsBoostValid()
	{
		if (_protoBoost == null)
		{
			return false;
		}

		return true;
	}
	
	public int getBoostPercent
	{
		get
		{
			if (!IsBoostValid() || _protoBoost.mods == null)
			{
				return 0;
			}

			// Only the first CoinsPercentIncrease modifier counts. For example, mods of [other,
			// CoinsPercentIncrease 25, CoinsPercentIncrease 10] yield 25.
			foreach (var modifier in _protoBoost.mods)
			{
				if (modifier.type == ProtoBoostModifier.Type.CoinsPercentIncrease) 
				{
					return modifier.amount;
				}
			}

			return 0;
		}
	}

	public int getBoostCost
	{
		get
		{
			if (!IsBoostValid())
			{
				return 0;
			}
				
			return _protoBoost.GetPrice();
		}
	}

	public string getBoostCostCurrency
	{
		get
		{
			if (!IsBoostValid())
			{
				return String.Empty;
			}

			return _protoBoost.currency;
		}
	}

	public string getBoostCostCurrencyIcon
	{
		get
		{
			// When there is no boost, the currency is empty and no lookup happens. Unlike most
			// getters here, this returns null rather than an empty string when the currency is
			// empty or has no matching item.
			string currencyTypeId = getBoostCostCurrency;
			if (!string.IsNullOrEmpty(currencyTypeId))
			{
				ProtoInventoryItem inventoryItem = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(currencyTypeId);
				if (inventoryItem != null)
				{
					return inventoryItem.Icon;
				}
			}
			return null;
		}
	}

	public string getBoostIcon
	{
		get
		{
			if (!IsBoostValid())
			{
				return String.Empty;
			}
			
			return _protoBoost.icon;
		}
	}

	public int getBoostDurationSeconds
	{
		get
		{
			if (!IsBoostValid())
			{
				return 0;
			}
			
			return _protoBoost.duration;
		}
	}

	public string getBoostDurationText
	{
		get { 
			// With no boost this formats 0 seconds instead of failing.
			return SVTime.SecondsAsFormattedString(getBoostDurationSeconds);
		}
	}

	public int getOwnedBoosts
	{
		get
		{
			if (!IsBoostValid())
			{
				return 0;
			}
			
			return BoostManager.GetConsumableCount(_protoBoost);
		}
	}

	public int getMaxOwnedBoosts
	{
		get
		{
			if (!IsBoostValid())
			{
				return 0;
			}
			
			return BoostManager.GetConsumableMaxCount(_protoBoost);
		}
	}

	public bool canUseForFree
	{
		get
		{
			if (!IsBoostValid())
			{
				return false;
			}
			
			return BoostManager.CanUseForFree(_protoBoost);
		}
	}

	public bool canActivateBoost
	{
		get
		{
			if (!IsBoostValid())
			{
				return false;
			}

			// A free use short-circuits, so the consumable check runs only when the boost is not
			// free.
			return canUseForFree 
				|| BoostManager.HasEnoughConsumablesToActivate(_protoBoost);
		}
	}

	public string getBoostName
	{
		get
		{
			if (!IsBoostValid() || string.IsNullOrEmpty(_protoBoost.consumableItemId))
			{
				return null;
			}
			var inventoryItem = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(_protoBoost.consumableItemId);
			
      	return inventoryItem == null ? null : inventoryItem.GetItemName();
		}
	}

	public string getBoostDescription
	{
		get
		{
			if (!IsBoostValid() || string.IsNullOrEmpty(_protoBoost.consumableItemId))
			{
				return null;
			}
			var inventoryItem = SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(_protoBoost.consumableItemId);
			return inventoryItem == null ? null : inventoryItem.GetItemDescription();
		}
	}

	public void OnPurchaseClick()
	{
		if (IsBoostValid())
		{
			EventV2PurchaseManager.PurchaseBoost(_protoBoost);
			if (_protoBoost.typeID == "Bingo")
			{
				setLocalNotif();
			}
		}

		// Close runs even with no stored boost, so the click always tries to close the host.
		Close();
	}

	public void Close()
	{
		BoostViewModel boostVM = GetHostViewModel();
		if (boostVM == null)
		{
			return;
		}
		boostVM.OnCloseClick();		
	}
		
	/// <summary>
	/// Returns null when there is no parent or the parent is not a BoostViewModel, and Close then
	/// does nothing.
	/// </summary>
	private BoostViewModel GetHostViewModel()
	{
		if(_parent == null)
		{
			return null;
		}
			
		BoostViewModel viewModel = _parent as BoostViewModel;
		if(viewModel == null)
		{
			return null;
		}
			
		return viewModel;
	}
	
	private void setLocalNotif()
	{
        // Locale codes starting with "en" get the image type and all others the GIF type. The same
        // value is passed for both rich-notification arguments.
        LocalNotif.RichNotifType durRichNotifTypeV = Legacy.Wellezo.Dravalin.WellezoConstants.LocaleCode.StartsWith("en") ? LocalNotif.RichNotifType.RICH_NOTIF_IMAGE : LocalNotif.RichNotifType.RICH_NOTIF_GIF;
		// Expiry is half the boost duration after server time, using integer division; for
		// example, a duration of 3601 gives 1800 seconds. A duration below 2 gives no offset, so
		// the check below skips the notification.
		long expiry = NetStatus.ServerTime +(long) (_protoBoost.duration /(long) 2);
		if(  expiry > NetStatus.ServerTime)
		{
			string message = Legacy.Wellezo.Dravalin.ZLocalization.ZLoc.T2("App", "BingoBoostExpiry");					
			LocalNotif localNotif = new LocalNotif("BingoBoostExpiry",1,message, expiry, "BingoBoostExpiry","BingoBoostExpiry", durRichNotifTypeV, durRichNotifTypeV,"bingo_timer_expiring","boost",null,null,null);
			LocalNotificationManager.Instance.SetLocalNotification(localNotif);
		}
	}
}
