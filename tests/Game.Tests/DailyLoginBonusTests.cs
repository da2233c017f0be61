using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class DailyLoginBonusTests : EngineTest
	{
		static DailyLoginBonus_Date_ViewModel Cell(string dateId)
		{
			var cell = new GameObject(dateId).AddComponent<DailyLoginBonus_Date_ViewModel>();
			cell.Initialize(null, SVProtoDatabase.GetDataByTypeAndId<ProtoDailyLoginSeriesReward_Date>(dateId));
			return cell;
		}

		[Fact]
		public void TheDailyLoginBonusCollectsOneVisitADayCountsMissedDaysAndTheFinalRewardOnce()
		{
			SVGameManager game = Boot();
			var prop = new GameObject("DLBProp").AddComponent<DailyLoginBonusGameboardProp>();
			EngineLoop.RunFrames(1);
			Assert.True(prop.Enabled);
			Assert.True(prop.Active);

			int wheat = InventoryHelper.Currency.GetCount("wheat");
			DailyLoginBonus_Date_ViewModel day1 = Cell("dlb_series_1_day_1");
			day1.onClick();
			day1.onClick();
			EngineLoop.RunFrames(60);
			Assert.Equal(wheat + 5, InventoryHelper.Currency.GetCount("wheat"));
			Assert.Equal("Collected", day1.rewardState);
			Assert.False(prop.Active);

			game.Server.TimeOffsetSeconds += 2 * 86400;
			DailyLoginBonusManager.Instance.openDailyLoginSeriesDialog();
			Assert.Equal(1, DailyLoginBonusManager.Instance.GetDaysMissed());
			int eggs = InventoryHelper.Currency.GetCount("egg");
			DailyLoginBonus_Date_ViewModel day2 = Cell("dlb_series_1_day_2");
			day2.onClick();
			SVUIManager.Instance.CloseAllDialogs();
			Assert.Equal(eggs + 2, InventoryHelper.Currency.GetCount("egg"));
			Assert.Equal("Lapsed", Cell("dlb_series_1_day_4").rewardState);

			game.Server.TimeOffsetSeconds += 86400;
			DailyLoginBonusManager.Instance.openDailyLoginSeriesDialog();
			int coins = InventoryHelper.Currency.GetCount("coins");
			Cell("dlb_series_1_day_3").onClick();
			EngineLoop.RunFrames(60);
			Assert.Equal(coins + 40, InventoryHelper.Currency.GetCount("coins"));
			int cash = InventoryHelper.Currency.GetCount("cash");
			var confirmation = new GameObject("Confirmation", typeof(SVDialog)).AddComponent<DailyLoginBonus_Confirmation_ViewModel>();
			confirmation.OnCollectClick();
			confirmation.OnCollectClick();
			Assert.Equal(cash + 10, InventoryHelper.Currency.GetCount("cash"));
		}
	}
}
