/*
 * Wraps a cruise-ship market entity and a fulfilled flag, exposing its order data and claim status
 * to callers. Every data property guards against a missing entity and then returns an empty
 * string, zero, false or null; State, however, reads the entity directly. The object is built
 * either from an existing entity or from saved blob data. GetBlobDataToSave and
 * RestoreFromBlobData form a pair that round-trips the parent item's JSON plus a "fulfilled" key.
 * A static event lets any code announce a selected order to all subscribers.
 */
using System;
using System.Collections.Generic;
using Wellezo.Core.Util;
using Wellezo.WorldWin.BaseModel;
using Legacy.Wellezo.Dravalin.MarketV2Entity;
using Legacy.Wellezo.Dravalin.MarketV2Model;
using UnityEngine;

public class CriuseShipBaseModel : IUserBlobCallbacksSimple
{
	public enum CruiseShipOrderModelState
	{
		LOCKED = 0,
		COOLDOWN = 1,
		CLAIMED = 2,
		ACTIVE = 3,
	}
	
	protected MarketV2EntityCruiseShipBase _cruiseshipOrderBase;
	protected bool _fulfilled = false;

	public CriuseShipBaseModel (Dictionary<string, object> membersAndValues)
	{
		RestoreFromBlobData(membersAndValues);
	}

	public CriuseShipBaseModel (MarketV2EntityCruiseShipBase order, bool fulfilled)
	{
		_cruiseshipOrderBase = order;
		_fulfilled = fulfilled;
	}

	/// <summary>
	/// Static, so one subscriber list is shared by every instance.
	/// </summary>
	public static event System.Action<CruiseShipOrderModel> OnSelected;

	/// <summary>
	/// The null check lets this be called safely when nothing has subscribed.
	/// </summary>
	public static void RaiseSelected(CruiseShipOrderModel model)
	{
		if (OnSelected != null)
		{
			OnSelected(model);
		}
	}

	public MarketV2EntityCruiseShipBase GetMarketEntity ()
	{
		return _cruiseshipOrderBase;
	}

	public string OrderId
	{
		get 
		{ 
			return _cruiseshipOrderBase == null ? string.Empty : _cruiseshipOrderBase.GetOrderId();
		}
	}

	public int VisitorId
	{
		get 
		{ 
			return _cruiseshipOrderBase == null ? 0 : _cruiseshipOrderBase.GetVisitorId();
		}
	}

	public bool HasCooldown
	{
		get 
		{ 
			return _cruiseshipOrderBase == null ? false : _cruiseshipOrderBase.HasCooldown();
		}
	}

	public bool IsInCooldown
	{
		get 
		{
			return  _cruiseshipOrderBase == null ? false : _cruiseshipOrderBase.IsInCooldown();
		}
	}

	public long GetStartTime
	{
		get 
		{
			return  _cruiseshipOrderBase == null ? 0 : _cruiseshipOrderBase.GetStartTimestamp();
		}
	}

	public long TimeRemainingInCooldown
	{
		get 
		{
			return  _cruiseshipOrderBase == null ? 0 : _cruiseshipOrderBase.GetTimeTillCooldownEnds();
		}
	}

	/// <summary>
	/// Checks run in priority order: an entity that is both in cooldown and claimed reports
	/// COOLDOWN, and LOCKED is considered only when neither applies.
	/// </summary>
	public CruiseShipOrderModelState State
	{
		get 
		{
			if (IsInCooldown)
			{
				return CruiseShipOrderModelState.COOLDOWN;
			}
			if (_cruiseshipOrderBase.IsClaimed())
			{
				return CruiseShipOrderModelState.CLAIMED;
			}
			if (IsLevelLocked())
			{
				return CruiseShipOrderModelState.LOCKED;	
			}
			return CruiseShipOrderModelState.ACTIVE;		
		}
	}

	public bool Fulfilled
	{
		get 
		{
			return _fulfilled;
		}
	}

	/// <summary>
	/// Returns false when there is no entity or it is claimed or in cooldown; otherwise the result
	/// comes from IsLevelLocked.
	/// </summary>
	public bool CanClaimOrder ()
	{
		if (_cruiseshipOrderBase != null)
		{
			if (_cruiseshipOrderBase.IsClaimed() || _cruiseshipOrderBase.IsInCooldown())
			{
				return false;
			}
			else 
			{
				return IsLevelLocked();
			}
		}
		return false;
	}
	
	public bool IsLevelLocked ()
	{
		return true;
	}

	/// <summary>
	/// Picks the reward list by runtime type: an order entity supplies its implicit order's
	/// rewards, and any other entity is read as a quest.
	/// </summary>
	public List<ItemReward> Rewards
	{
		get 
		{
			if (_cruiseshipOrderBase == null)
			{
				return null;
			}
			else 
			{
				if (_cruiseshipOrderBase is MarketV2EntityCruiseShipOrder)
				{
					return (_cruiseshipOrderBase as MarketV2EntityCruiseShipOrder).ImplicitOrder.Rewards;
				}
				else 
				{
					return (_cruiseshipOrderBase as MarketV2EntityCruiseShipQuest).Rewards;
				}
			}
		}
	}
	
	public int HappinessAmount
	{
		get
		{
			return _cruiseshipOrderBase != null ? _cruiseshipOrderBase.HappinessAmount : 0;
		}
	}
	
	/// <summary>
	/// With no entity or no parent item, an empty dictionary is saved; otherwise the parent's JSON
	/// is copied and "fulfilled" is added beside it.
	/// </summary>
	public BlobSaveDictionary GetBlobDataToSave()
	{
		if (_cruiseshipOrderBase == null || _cruiseshipOrderBase.ParentItem == null)
		{
			return new BlobSaveDictionary();	
		}
		Dictionary<string, object> blobData = _cruiseshipOrderBase.ParentItem.SaveJson();
		return new BlobSaveDictionary(blobData.GetEnumerator(), true)
		{
			{"fulfilled", _fulfilled}
		};
	}
	
	/// <summary>
	/// The model and entity are linked to each other before LoadJson runs, and the entity is then
	/// read back from the model after loading.
	/// </summary>
	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		MarketDataModel model = new MarketDataModel();
		MarketV2EntityCruiseShipBase entity = new MarketV2EntityCruiseShipBase();
		entity.SetParentItem(model);
		model.SetEntity(entity);
		model.LoadJson(membersAndValues);
		_cruiseshipOrderBase = model.GetEntity<MarketV2EntityCruiseShipBase>();
		// When the key is absent, _fulfilled keeps its current value, which is false for a new
		// instance.
		if (membersAndValues.ContainsKey("fulfilled"))
		{
			_fulfilled = membersAndValues.GetOrDefault("fulfilled", false);
		}
	}
}
