/*
 * Wires an order board and one order cell by hand to the lb_event_orderboard data. It then follows
 * the cell's properties and PropertyChanged events as wheat runs short, becomes enough, is
 * delivered, and the order is skipped.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class OrderCellTests : EngineTest
	{
		const string BoardId = "lb_event_orderboard";

		[Fact]
		public void AnOrderCellShowsItsOrdersRewardAndWhetherItCanBeDeliveredAndFollowsItsSlotThroughDeliveryAndSkip()
		{
			Boot();
			EngineLoop.RunFrames(40);
			SVUIManager.Instance.CloseAllDialogs();
			var board = new GameObject("Orderboard").AddComponent<OrderboardPhysicalViewModel>();
			var cellObject = new GameObject("OrderCell");
			// The object stays inactive while the component is added and given its parent board,
			// so the component's enable-time code already sees the board when the object is
			// activated.
			cellObject.SetActive(false);
			var cell = cellObject.AddComponent<OrderCellPhysicalViewModel>();
			cell._parentModel = board;
			cellObject.SetActive(true);
			var changed = new List<string>();
			cell.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
			board.Initialize(null, BoardId);
			EngineLoop.RunFrames(1);
			// All wheat is removed, so the first scripted order (wheat:2, paying coins:5) can't be
			// delivered yet.
			InventoryHelper.Currency.Remove("wheat", InventoryHelper.Currency.GetCount("wheat"), "test");
			EngineLoop.RunFrames(1);

			Assert.True(cell.OrderExists);
			Assert.Equal(5, cell.CoinAmt);
			Assert.False(cell.IsCointAmtBoosted);
			Assert.Equal(1, cell.NoOfRewards);
			Assert.False(cell.IsCompletable);
			InventoryHelper.Currency.Add("wheat", 2, "test");
			EngineLoop.RunFrames(1);
			Assert.True(cell.IsCompletable);
			cell.NotifyOrderSelected();
			Assert.True(cell.IsSelected);

			var detail = new GameObject("OrderDetail").AddComponent<OrderDetailViewModel>();
			detail.Initialize(null, BoardId, 0);
			detail.TryDeliveringOrder();
			Assert.Equal(0, InventoryHelper.Currency.GetCount("wheat"));
			Assert.Equal(0, cell.CoinAmt);
			Assert.False(cell.IsCompletable);
			Assert.Contains("CoinAmt", changed);

			detail.TrashOrder();
			Assert.True(cell.IsSkipped);
			Assert.Contains("IsSkipped", changed);
		}
	}
}
