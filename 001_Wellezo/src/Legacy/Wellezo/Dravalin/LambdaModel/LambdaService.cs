using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;

namespace Legacy.Wellezo.Dravalin.LambdaModel
{
	/// <summary>
	/// The client of the maker's backend functions, for this player: each call is sent to the game
	/// server and answers through its callback with the result, the data or the error code.
	/// </summary>
	public static class LambdaService
	{
		public class ErrorData
		{
			public LambdaErrorCode Code;
		}

		public class ResponseContainer<T>
		{
			public T Data;
			public ErrorData ErrorData;
		}

		public class CallbackArgs<T>
		{
			public GenericDataModel.Result Result;
			public ResponseContainer<T> ResponseContainer;
		}

		/// <summary>The cruise backend: the club's orders, who claims, skips, trashes and completes them.</summary>
		public static class CruiseShip
		{
			/// <summary>
			/// Lists more orders for the player's club in the cruise, from the visitors' orders the
			/// cruise's data names: the scripted orders of the order board of the setting
			/// CruiseShipOrderboard, each with its visitor (one of the cruise theme's by name), the
			/// "item:amount" tasks it asks for and its rewards.
			/// </summary>
			public static void GenerateMoreOrders(string cruiseId, int numOrders, int numQuests, Action<CallbackArgs<GenericDataModel>> callback)
			{
				ProtoCruiseShip data = SVProtoDatabase.GetDataByTypeAndId<ProtoCruiseShip>(cruiseId);
				ProtoOrderboard board = SVProtoDatabase.GetDataByTypeAndId<ProtoOrderboard>((string)SVProtoDatabase.GetSetting("CruiseShipOrderboard"));
				if (data == null || board == null)
				{
					Send<GenericDataModel>(service => "CRUISESHIPS_ORDER_NOT_AVAILABLE", callback);
					return;
				}
				ProtoCruiseShipTheme theme = SVProtoDatabase.GetDataByTypeAndId<ProtoCruiseShipTheme>(data.themeId);
				List<ProtoCruiseShipVisitor> visitors = theme == null || theme.visitors == null ? new List<ProtoCruiseShipVisitor>() : theme.visitors;
				List<CruiseShips.VisitorOrder> orders = board.scriptedOrderSequences.Select(order => new CruiseShips.VisitorOrder
				{
					VisitorId = Math.Max(0, visitors.FindIndex(v => v.visitorNames != null && v.visitorNames.Contains(order.recipientId))),
					Tasks = ParseItems(order.tasks),
					Rewards = ParseItems(order.rewards)
				}).ToList();
				Send(service => service.GenerateOrders(ClubId(), cruiseId, orders, numOrders, data.startTimestamp + data.durationSeconds, data.orderCooldownSeconds), callback);
			}

			/// <summary>The "item:amount,…" list as amounts by item.</summary>
			private static Dictionary<string, int> ParseItems(string items)
			{
				var parsed = new Dictionary<string, int>();
				foreach (string item in (items ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					string[] parts = item.Split(':');
					parsed[parts[0].Trim()] = parts.Length > 1 ? int.Parse(parts[1]) : 1;
				}
				return parsed;
			}

			public static void ClaimOrder(string orderId, Action<CallbackArgs<GenericDataModel>> callback)
			{
				Send(service => service.Claim(SVGameManager.PlayerIDString, ClubId(), orderId), callback);
			}

			public static void SkipOrder(string orderId, Action<CallbackArgs<GenericDataModel>> callback)
			{
				Send(service => service.Skip(SVGameManager.PlayerIDString, ClubId(), orderId), callback);
			}

			public static void TrashOrder(string orderId, Action<CallbackArgs<GenericDataModel>> callback)
			{
				Send(service => service.Trash(SVGameManager.PlayerIDString, ClubId(), orderId), callback);
			}

			/// <summary>Completes a claimed order: the server adds its happiness (doubled with the boost) to the club and the player.</summary>
			public static void CompleteOrder(string orderId, bool boosted, Action<CallbackArgs<CruiseShipCompleteResponseModel>> callback)
			{
				int added = 0;
				Send(service => service.Complete(SVGameManager.PlayerIDString, ClubId(), orderId, boosted, out added), callback, () => new CruiseShipCompleteResponseModel { AddedHappiness = added });
			}

			/// <summary>Tells the cruise backend whether the member takes part in the club's cruises.</summary>
			public static void OptInOut(string memberId, bool optedIn, Action<CallbackArgs<GenericDataModel>> callback)
			{
				Send(service => service.OptInOut(ClubId(), memberId, optedIn), callback);
			}

			/// <summary>The service is off while the game has no connection to the server.</summary>
			public static bool IsCruiseShipServiceOff()
			{
				return !NetStatus.IsOnline();
			}

			private static string ClubId()
			{
				return AllianceManager.CurrentAlliance == null ? null : AllianceManager.CurrentAlliance.Id;
			}

			private static void Send<T>(Func<CruiseShips, string> call, Action<CallbackArgs<T>> callback, Func<T> data = null) where T : class
			{
				string status = IsCruiseShipServiceOff() ? "OFFLINE" : call(SVGameManager.Instance.Server.CruiseShips);
				LambdaErrorCode code;
				var args = new CallbackArgs<T> { Result = status == "OK" ? GenericDataModel.Result.SUCCESS : GenericDataModel.Result.FAILURE };
				args.ResponseContainer = new ResponseContainer<T> { Data = status == "OK" && data != null ? data() : null, ErrorData = new ErrorData { Code = Enum.TryParse(status, out code) ? code : LambdaErrorCode.UNKNOWN } };
				if (callback != null)
				{
					callback(args);
				}
			}
		}
	}
}
