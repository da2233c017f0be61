using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The order boards of the game data: each board's slots hold the orders of its scripted order
/// sequence in turn ("item:amount,…" tasks and rewards; an order with rushed seconds is timed).
/// Delivering takes the order's items and leaves its rewards pending until they are granted; a
/// trashed order's slot refills once its skip time is over, or at once for its skip cost in cash.
/// Each board's slots (their orders and skip times) and its next order are kept in the player's save.
/// </summary>
public class OrderboardManager : MonoBehaviour, IUserBlobCallbacks2
{
	private const string SkipCurrency = "cash";

	private class Board
	{
		public ProtoOrderboard Data;
		public List<OrderSlot> Slots = new List<OrderSlot>();
		public int NextOrder;
		public Dictionary<string, int> PendingRewards = new Dictionary<string, int>();
	}

	private readonly Dictionary<string, Board> _boards = new Dictionary<string, Board>();

	public static OrderboardManager Instance { get; private set; }

	/// <summary>A slot got its next order.</summary>
	public static event OrderboardOrderEvent OrderReplaced;

	public void Awake()
	{
		Instance = this;
		SVGameManager.Instance.RegisterComponentForUserBlob(this);
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	private Board GetBoard(string orderboardId)
	{
		Board board;
		if (!_boards.TryGetValue(orderboardId, out board))
		{
			board = new Board { Data = SVProtoDatabase.GetDataByTypeAndId<ProtoOrderboard>(orderboardId) };
			int slots = board.Data == null ? 0 : board.Data.numOrderSlotsExpression.EvaluateOrDefault(1);
			for (int i = 0; i < slots; i++)
			{
				board.Slots.Add(new OrderSlot { Index = i, CurrentOrder = NextOrder(board) });
			}
			_boards[orderboardId] = board;
		}
		return board;
	}

	private static Order NextOrder(Board board)
	{
		ProtoScriptedOrder[] sequence = board.Data.scriptedOrderSequences;
		if (sequence.Length == 0)
		{
			return new Order();
		}
		ProtoScriptedOrder scripted = sequence[board.NextOrder++ % sequence.Length];
		Order order = new Order { RushedTimeSeconds = scripted.rushedTimeSeconds, IsTimedOrder = scripted.rushedTimeSeconds > 0 };
		foreach (KeyValuePair<string, int> task in ParseItems(scripted.tasks))
		{
			order.Tasks.Add(new OrderTask { ItemId = task.Key, Amount = task.Value });
		}
		order.UnboostedRewards = ParseItems(scripted.rewards);
		order.Rewards = new Dictionary<string, int>(order.UnboostedRewards);
		foreach (Boost boost in BoostManager.Instance == null ? new List<Boost>() : BoostManager.Instance.ActiveBoosts.ToList())
		{
			boost.ApplyBoost(order.Rewards, BoostModifierType.Doobers, "orderboard_" + board.Data.id);
		}
		return order;
	}

	private static Dictionary<string, int> ParseItems(string items)
	{
		Dictionary<string, int> parsed = new Dictionary<string, int>();
		foreach (string item in (items ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] parts = item.Split(':');
			parsed[parts[0].Trim()] = parts.Length > 1 ? int.Parse(parts[1]) : 1;
		}
		return parsed;
	}

	private static string FormatItems(Dictionary<string, int> items)
	{
		return string.Join(",", items.Select(i => i.Key + ":" + i.Value));
	}

	public OrderSlot GetSlot(string orderboardId, int index)
	{
		List<OrderSlot> slots = GetBoard(orderboardId).Slots;
		return index >= 0 && index < slots.Count ? slots[index] : null;
	}

	public Order GetSpecificOrder(string orderboardId, int index)
	{
		OrderSlot slot = GetSlot(orderboardId, index);
		return slot == null ? null : slot.CurrentOrder;
	}

	/// <summary>
	/// Delivers the slot's order when the player holds its items: takes them, keeps its rewards
	/// pending, tells onOrderDelivered and onDelivered, and puts the next order in the slot, which
	/// onNewOrder may adjust. Without the items, the out-of-resources dialog opens instead.
	/// </summary>
	public bool TryBuythroughOrder(string orderboardId, int index, Action onDelivered, GameObject oorPrefab, Action<Order> onOrderDelivered, Action<Order> onNewOrder)
	{
		Board board = GetBoard(orderboardId);
		OrderSlot slot = GetSlot(orderboardId, index);
		if (slot == null || slot.SkippedUntil > 0)
		{
			return false;
		}
		Order order = slot.CurrentOrder;
		if (order.Tasks.Any(t => InventoryHelper.Currency.GetCount(t.ItemId) < t.Amount))
		{
			if (oorPrefab != null)
			{
				SVUIManager.Instance.OpenDialog(oorPrefab.GetComponent<SVDialog>() ?? oorPrefab.AddComponent<SVDialog>());
			}
			return false;
		}
		foreach (OrderTask task in order.Tasks)
		{
			InventoryHelper.Currency.Remove(task.ItemId, task.Amount, "orderboard_" + orderboardId);
		}
		foreach (KeyValuePair<string, int> reward in order.Rewards)
		{
			int pending;
			board.PendingRewards.TryGetValue(reward.Key, out pending);
			board.PendingRewards[reward.Key] = pending + BoostManager.ApplyBoost(reward.Value, BoostModifierType.EventPoints, SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(reward.Key));
		}
		if (onOrderDelivered != null)
		{
			onOrderDelivered(order);
		}
		if (onDelivered != null)
		{
			onDelivered();
		}
		AssignNextOrder(board, slot, onNewOrder);
		return true;
	}

	private static void AssignNextOrder(Board board, OrderSlot slot, Action<Order> onNewOrder)
	{
		slot.CurrentOrder = NextOrder(board);
		slot.SkippedUntil = 0;
		if (onNewOrder != null)
		{
			onNewOrder(slot.CurrentOrder);
		}
		SVGameManager.RequestSaveUserBlob();
		if (OrderReplaced != null)
		{
			OrderReplaced(board.Data.id, slot.CurrentOrder, slot.Index);
		}
	}

	/// <summary>Grants the board's pending rewards without doobers.</summary>
	public void GrantPendingRewardsSilently(string orderboardId, bool updateHud, Action onGranted)
	{
		Board board = GetBoard(orderboardId);
		foreach (KeyValuePair<string, int> reward in board.PendingRewards)
		{
			InventoryHelper.Currency.Add(reward.Key, reward.Value, "orderboard_" + orderboardId, updateHud);
		}
		board.PendingRewards.Clear();
		if (onGranted != null)
		{
			onGranted();
		}
	}

	/// <summary>Skips the slot's order for the board's skip refresh time.</summary>
	public void SkipOrder(string orderboardId, int index)
	{
		OrderSlot slot = GetSlot(orderboardId, index);
		int seconds = GetBoard(orderboardId).Data.skipRefreshSecondsExpression.EvaluateOrDefault(0);
		slot.SkippedUntil = NetStatus.GetServerAuthoritativeTime(orderboardId) + seconds;
		SVGameManager.RequestSaveUserBlob();
		AbstractOrderboard.RaiseOrderSkipped(orderboardId, slot.CurrentOrder, index);
	}

	/// <summary>One cash for each started ten minutes of skip time left; events' boards cost half, at least one.</summary>
	public int GetSkipRefreshCost(int secondsLeft, bool isEvent)
	{
		int cost = (secondsLeft + 599) / 600;
		return isEvent ? Math.Max(1, cost / 2) : cost;
	}

	/// <summary>Refills a skipped slot now for the skip cost of the time left; refused without the cash.</summary>
	public bool ForceRefreshSkippedOrder(string orderboardId, int index, int secondsLeft, Action onRefreshed, Action<Order> onNewOrder)
	{
		OrderSlot slot = GetSlot(orderboardId, index);
		int cost = GetSkipRefreshCost(secondsLeft, true);
		if (slot == null || !InventoryHelper.Currency.Remove(SkipCurrency, cost, "orderboard_skip_" + orderboardId))
		{
			return false;
		}
		AssignNextOrder(GetBoard(orderboardId), slot, onNewOrder);
		if (onRefreshed != null)
		{
			onRefreshed();
		}
		return true;
	}

	private void Update()
	{
		foreach (Board board in _boards.Values)
		{
			foreach (OrderSlot slot in board.Slots)
			{
				if (slot.SkippedUntil > 0 && NetStatus.GetServerAuthoritativeTime(board.Data.id) >= slot.SkippedUntil)
				{
					AssignNextOrder(board, slot, null);
				}
			}
		}
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var data = new BlobSaveDictionary();
		foreach (KeyValuePair<string, Board> board in _boards)
		{
			var slots = new BlobSaveList();
			foreach (OrderSlot slot in board.Value.Slots)
			{
				Order order = slot.CurrentOrder;
				var saved = new BlobSaveDictionary();
				saved.Add("tasks", FormatItems(order.Tasks.ToDictionary(t => t.ItemId, t => t.Amount)));
				saved.Add("rewards", FormatItems(order.Rewards));
				saved.Add("unboosted", FormatItems(order.UnboostedRewards));
				saved.Add("rushedSeconds", order.RushedTimeSeconds);
				saved.Add("rushTimestamp", order.RushTimestamp);
				saved.Add("boost50Duration", order.boost50Duration);
				saved.Add("skippedUntil", order.SkippedUntil);
				slots.Add(saved);
			}
			var saveBoard = new BlobSaveDictionary();
			saveBoard.Add("nextOrder", board.Value.NextOrder);
			saveBoard.Add("slots", slots);
			data.Add(board.Key, saveBoard);
		}
		return data;
	}

	/// <summary>Restores the saved boards that the game data still has, with their slots' orders.</summary>
	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		_boards.Clear();
		foreach (KeyValuePair<string, object> saved in membersAndValues)
		{
			var data = saved.Value as Dictionary<string, object>;
			var board = new Board { Data = SVProtoDatabase.GetDataByTypeAndId<ProtoOrderboard>(saved.Key) };
			if (data == null || board.Data == null)
			{
				continue;
			}
			board.NextOrder = data.GetOrDefault("nextOrder", 0);
			foreach (Dictionary<string, object> slot in data.GetOrDefault<List<object>>("slots", new List<object>()).OfType<Dictionary<string, object>>())
			{
				Order order = new Order { RushedTimeSeconds = slot.GetOrDefault("rushedSeconds", 0), RushTimestamp = slot.GetOrDefault("rushTimestamp", 0L) };
				order.IsTimedOrder = order.RushedTimeSeconds > 0;
				order.boost50Duration = slot.GetOrDefault("boost50Duration", 0);
				order.SkippedUntil = slot.GetOrDefault("skippedUntil", 0L);
				foreach (KeyValuePair<string, int> task in ParseItems(slot.GetOrDefault("tasks", string.Empty)))
				{
					order.Tasks.Add(new OrderTask { ItemId = task.Key, Amount = task.Value });
				}
				order.Rewards = ParseItems(slot.GetOrDefault("rewards", string.Empty));
				order.UnboostedRewards = ParseItems(slot.GetOrDefault("unboosted", string.Empty));
				board.Slots.Add(new OrderSlot { Index = board.Slots.Count, CurrentOrder = order });
			}
			_boards[saved.Key] = board;
		}
	}
}
