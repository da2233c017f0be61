/*
 * Drives the daily login bonus as a player would, from the board prop through the calendar dialog,
 * and checks what each day's cell grants. Each step opens the calendar with OpenCalendar, taps
 * with Tap, and finds named controls with Button. Tap and OpenCalendar run one frame so the
 * dialogs opened by a tap exist before they are looked up. Days pass by raising the server's time
 * offset between calendar openings, so the test checks visits, a missed day and the final reward
 * in order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class DailyLoginBonusTests : EngineTest
	{
		/// <summary>Taps the board's prop; gives the calendar's day cells.</summary>
		static DailyLoginBonus_Date_ViewModel[] OpenCalendar()
		{
			// Closing every dialog first makes each call start from an empty screen, so a calendar
			// left from the previous step is not open next to the new one.
			SVUIManager.Instance.CloseAllDialogs();
			UICamera.Notify(Object.FindObjectsOfType<DailyLoginBonusGameboardProp>().Single().gameObject, "OnClick", null);
			EngineLoop.RunFrames(1);
			return SVUIManager.Instance.GetOpenDialogByType<DailyLoginBonus_Series_ViewModel>().GetComponentsInChildren<DailyLoginBonus_Date_ViewModel>();
		}

		static void Tap(Component button)
		{
			UICamera.Notify(button.gameObject, "OnClick", null);
			EngineLoop.RunFrames(1);
		}

		/// <summary>The open dialog's child of that name.</summary>
		static Transform Button(string name)
		{
			// Single throws unless exactly one open dialog has a child of that name, so each name
			// used must be unique across open dialogs.
			return SVUIManager.Instance.GetOpenDialogs().Select(d => d.transform.Find(name)).Single(b => b != null);
		}

		[Fact]
		public void ThePropOpensTheCalendarWhoseCellsCollectOneVisitADayCountMissedDaysAndTheFinalRewardOnce()
		{
			SVGameManager game = Boot();
			var prop = Object.FindObjectsOfType<DailyLoginBonusGameboardProp>().Single();
			EngineLoop.RunFrames(1);
			Assert.True(prop.Enabled);
			Assert.True(prop.Active);

			int wheat = InventoryHelper.Currency.GetCount("wheat");
			DailyLoginBonus_Date_ViewModel[] days = OpenCalendar();
			// For a new player only the first cell is collectable.
			Assert.Equal(new[] { "Active", "Ready", "Ready", "Ready" }, days.Select(d => d.rewardState));
			Tap(days[0]);
			// A second tap on the collected cell and a tap on tomorrow's cell must grant nothing
			// more: wheat rises by 5 once.
			Tap(days[0]);
			Tap(days[1]);
			EngineLoop.RunFrames(60);
			Assert.Equal(wheat + 5, InventoryHelper.Currency.GetCount("wheat"));
			Assert.Equal(new[] { "Collected", "Ready", "Ready", "Ready" }, days.Select(d => d.rewardState));
			Assert.False(prop.Active);

			// Two days at 86400 seconds each skip day 1's calendar day, so one day counts as
			// missed.
			game.Server.TimeOffsetSeconds += 2 * 86400;
			days = OpenCalendar();
			Assert.Equal(1, DailyLoginBonusManager.Instance.GetDaysMissed());
			int eggs = InventoryHelper.Currency.GetCount("egg");
			Tap(days[1]);
			// Day 1's reward goes through a separate reward dialog and is granted only by its
			// CollectButton.
			Tap(SVUIManager.Instance.GetOpenDialogs().Single(d => d.DialogId == "DailyLoginBonus_Reward").transform.Find("CollectButton"));
			Assert.Equal(eggs + 2, InventoryHelper.Currency.GetCount("egg"));
			// After the missed day the last cell is shown as lapsed.
			Assert.Equal("Lapsed", days[3].rewardState);

			game.Server.TimeOffsetSeconds += 86400;
			days = OpenCalendar();
			int coins = InventoryHelper.Currency.GetCount("coins");
			Tap(days[2]);
			EngineLoop.RunFrames(60);
			Assert.Equal(coins + 40, InventoryHelper.Currency.GetCount("coins"));
			int cash = InventoryHelper.Currency.GetCount("cash");
			// The final reward first asks for confirmation; WaitButton backs out without granting,
			// and only the second try's CollectButton grants 10 cash.
			Tap(Button("FinalRewardButton"));
			Assert.Equal("0", Button("DaysLeft").GetComponent<UILabel>().text);
			Tap(Button("WaitButton"));
			Tap(Button("FinalRewardButton"));
			Tap(Button("CollectButton"));
			Assert.Equal(cash + 10, InventoryHelper.Currency.GetCount("cash"));
			OpenCalendar();
			// Once the final reward is taken, its button opens no confirmation and cash stays at
			// the same total.
			Tap(Button("FinalRewardButton"));
			Assert.Null(SVUIManager.Instance.GetOpenDialogByType<DailyLoginBonus_Confirmation_ViewModel>());
			Assert.Equal(cash + 10, InventoryHelper.Currency.GetCount("cash"));
		}
	}
}
