using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The order boards of the game data: each board's slots hold the orders of its scripted order
/// sequence in turn ("item:amount,…" tasks and rewards; an order with rushed seconds is timed).
/// Delivering takes the order's items and leaves its rewards pending until they are granted; a
/// trashed order's slot refills once its skip time is over, or at once for its skip cost in cash.
/// </summary>
public class OrderboardManager : MonoBehaviour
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

	private void Awake()
	{
		Instance = this;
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
}
