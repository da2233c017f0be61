using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using Legacy.Wellezo.Dravalin.ZMiniJSON;

namespace Legacy.Wellezo.Dravalin.MarketV2Model
{
	/// <summary>
	/// The client of the maker's market service, for this player: its calls answer through the
	/// callback with a status and the market items that the service answered, read from its JSON.
	/// </summary>
	public static class MarketV2
	{
		public enum StatusCodes
		{
			OK,
			OFFLINE,
			NOT_FOUND,
			NOT_ACTIVE,
			NOT_OWNER,
			OWN_ITEM
		}

		public class ResponseContainer<T>
		{
			public T Data;
		}

		public class CallbackArgs<T>
		{
			public StatusCodes Result;
			public ResponseContainer<T> ResponseContainer;
		}

		public static class Item
		{
			/// <summary>The active items that other players have listed for this player.</summary>
			public static void GetIncoming(Action<CallbackArgs<List<MarketDataModel>>> callback)
			{
				GameServerStandIn.Market market = Service();
				List<MarketDataModel> items = market == null ? null : market.ItemsFor(SVGameManager.PlayerIDString).Select(Read).ToList();
				Answer(market == null ? StatusCodes.OFFLINE : StatusCodes.OK, items, callback);
			}

			/// <summary>The items listed for a target other than the player: the player's club.</summary>
			public static void GetListedFor(string targetId, Action<CallbackArgs<List<MarketDataModel>>> callback)
			{
				GameServerStandIn.Market market = Service();
				List<MarketDataModel> items = market == null ? null : market.ItemsFor(targetId).Select(Read).ToList();
				Answer(market == null ? StatusCodes.OFFLINE : StatusCodes.OK, items, callback);
			}

			/// <summary>Buys quantity of the item, which closes it.</summary>
			public static void Buy(string marketId, int quantity, Action<CallbackArgs<MarketDataModel>> callback)
			{
				GameServerStandIn.Market market = Service();
				Change(market, marketId, market == null ? null : market.Buy(SVGameManager.PlayerIDString, marketId, quantity), callback);
			}

			/// <summary>Closes an item that this player listed.</summary>
			public static void Close(string marketId, Action<CallbackArgs<MarketDataModel>> callback)
			{
				GameServerStandIn.Market market = Service();
				Change(market, marketId, market == null ? null : market.Close(SVGameManager.PlayerIDString, marketId), callback);
			}

			private static void Change(GameServerStandIn.Market market, string marketId, string status, Action<CallbackArgs<MarketDataModel>> callback)
			{
				StatusCodes result = status == null ? StatusCodes.OFFLINE : (StatusCodes)Enum.Parse(typeof(StatusCodes), status);
				Answer(result, result == StatusCodes.OK ? Read(market.Find(marketId)) : null, callback);
			}
		}

		private static GameServerStandIn.Market Service()
		{
			return NetStatus.IsOnline() ? SVGameManager.Instance.Server.Market : null;
		}

		private static void Answer<T>(StatusCodes result, T data, Action<CallbackArgs<T>> callback)
		{
			if (callback != null)
			{
				callback(new CallbackArgs<T> { Result = result, ResponseContainer = new ResponseContainer<T> { Data = data } });
			}
		}

		/// <summary>Reads an item from the JSON the service sends for it.</summary>
		private static MarketDataModel Read(GameServerStandIn.MarketItem item)
		{
			var json = new Dictionary<string, object>
			{
				{ "marketId", item.Id }, { "ownerId", item.OwnerId }, { "targetId", item.TargetId }, { "buyerId", item.BuyerId },
				{ "type", item.Type }, { "state", item.State }, { "buys", item.Buys }, { "startTime", item.StartTime }, { "endTime", item.EndTime }, { "entity", item.Data }
			};
			var model = new MarketDataModel();
			model.LoadJson(Json.Serialize(json));
			return model;
		}
	}
}
