/*
 * Holds one market item read from a service JSON dictionary and writes it back under the same
 * keys. LoadJson fills every field, turns the state and type names into nullable enums, and
 * creates or keeps the entity for the type. It then lets that entity read the "entity"
 * sub-dictionary. SaveJson writes the enums back as their names.
 */
using System;
using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.MarketV2Entity;
using Legacy.Wellezo.Dravalin.ZMiniJSON;

namespace Legacy.Wellezo.Dravalin.MarketV2Model
{
	/// <summary>
	/// A market item as the market service answers it: who listed it and for whom, its type, state
	/// and buys, and the entity it holds (made for its type).
	/// </summary>
	public class MarketDataModel
	{
		private MarketV2EntityBase _entity;

		public string MarketId;
		public string OwnerId;
		public string TargetId;
		public string BuyerId;
		public MarketV2EntityType? Type;
		public MarketV2ItemState? State;
		public int? Buys;
		public long? StartTime;
		public long? EndTime;
		public long? BuyTime;

		/// <summary>
		/// Null when there is no entity or it is of another class.
		/// </summary>
		public T GetEntity<T>() where T : MarketV2EntityBase
		{
			return _entity as T;
		}

		public MarketV2EntityType GetEntityType()
		{
			// Throws when Type is null, which happens after a missing or unknown type name.
			return Type.Value;
		}

		/// <summary>
		/// Reads the item from the service's JSON. The entity is read again in place when the type
		/// is unchanged, so it stays this item's entity.
		/// </summary>
		public void SetEntity(MarketV2EntityBase entity)
		{
			_entity = entity;
		}

		public void LoadJson(string json)
		{
			LoadJson(Json.Deserialize(json) as Dictionary<string, object>);
		}

		public void LoadJson(Dictionary<string, object> dict)
		{
			dict = dict ?? new Dictionary<string, object>();
			MarketId = dict.GetOrDefault("marketId", string.Empty);
			OwnerId = dict.GetOrDefault("ownerId", string.Empty);
			TargetId = dict.GetOrDefault("targetId", string.Empty);
			BuyerId = dict.GetOrDefault<string>("buyerId", null);
			Buys = dict.GetNullableInt32("buys");
			// Missing times become 0 rather than null; only Buys and the enums can be null.
			StartTime = dict.GetOrDefault("startTime", 0L);
			EndTime = dict.GetOrDefault("endTime", 0L);
			BuyTime = dict.GetOrDefault("buyTime", 0L);
			State = ParseOrNull<MarketV2ItemState>(dict.GetOrDefault<string>("state", null));
			MarketV2EntityType? type = ParseOrNull<MarketV2EntityType>(dict.GetOrDefault<string>("type", null));
			// An unchanged type keeps the same entity object and only reloads it, so checks like
			// GetEntity() == this still hold. A Boost reloaded as Boost keeps its object, a Boost
			// reloaded as Gift gets a new MarketV2EntitySocial, and an unknown type leaves the
			// entity null.
			if (type != Type || _entity == null)
			{
				Type = type;
				_entity = type == MarketV2EntityType.Gift ? new MarketV2EntitySocial(this)
					: type == MarketV2EntityType.InviteReward ? new MarketV2EntityInviteReward(this)
					: type == MarketV2EntityType.Boost ? new MarketV2EntityBoost(this)
					: type == MarketV2EntityType.CruiseShipOrder ? new MarketV2EntityCruiseShipOrder(this)
					: type == MarketV2EntityType.CruiseShipQuest ? (MarketV2EntityBase)new MarketV2EntityCruiseShipQuest(this) : null;
			}
			// A failed entity read drops the entity but keeps Type, so the next load creates a
			// fresh entity.
			if (_entity != null && !_entity.LoadFromDict(dict.GetOrDefault<Dictionary<string, object>>("entity", null)))
			{
				_entity = null;
			}
		}

		public Dictionary<string, object> SaveJson()
		{
			var dict = new Dictionary<string, object>();
			dict["marketId"] = MarketId;
			dict["ownerId"] = OwnerId;
			dict["targetId"] = TargetId;
			dict["buyerId"] = BuyerId;
			dict["buys"] = Buys;
			dict["startTime"] = StartTime;
			dict["endTime"] = EndTime;
			dict["buyTime"] = BuyTime;
			dict["state"] = State == null ? null : State.ToString();
			dict["type"] = Type == null ? null : Type.ToString();
			dict["entity"] = _entity == null ? null : _entity.SaveToDict();
			return dict;
		}

		private static T? ParseOrNull<T>(string value) where T : struct
		{
			T parsed;
			// A null or unmatched name makes TryParse return false, which gives null.
			return Enum.TryParse(value, out parsed) ? parsed : (T?)null;
		}
	}
}
