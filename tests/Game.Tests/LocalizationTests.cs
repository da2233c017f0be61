/*
 * Checks localization: that each shipped catalog is its JSON source zlib-compressed as UTF-8, that
 * texts take named arguments and nested tokens in the current locale and change with it, and how
 * missing and numbered keys are answered.
 */
using System;
using System.IO;
using System.Text;
using Ionic.Zlib;
using Legacy.Wellezo.Dravalin.ZLocalization;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class LocalizationTests : EngineTest
	{
		[Theory]
		[InlineData("en_US")]
		[InlineData("fr_FR")]
		public void ShippedCatalogsAreTheirSourcesCompressed(string locale)
		{
			string source = File.ReadAllText(ShippedGameData.RepositoryFile("tests/Game.Tests/Localization/" + locale + ".json"));
			string shipped = ShippedGameData.RepositoryFile("001_Wellezo/Data/Resources/Localization/" + locale + ".bytes");
			// With GAME_DATA_WRITE set to 1 the catalog is rewritten from its source before the
			// check.
			if (Environment.GetEnvironmentVariable("GAME_DATA_WRITE") == "1")
			{
				File.WriteAllBytes(shipped, ZlibStream.CompressBuffer(Encoding.UTF8.GetBytes(source)));
			}
			Assert.Equal(source, Encoding.UTF8.GetString(ZlibStream.UncompressBuffer(File.ReadAllBytes(shipped))));
		}

		[Fact]
		public void TheStartShowsTextsInTheDeviceLocaleAndSwitchesLocale()
		{
			Boot();
			EngineLoop.RunFrames(1);
			// Switching to en_US first makes the expected texts independent of the device locale.
			ZLocManager.Instance.SwitchLocale("en_US");
			int changes = 0;
			ZLocManager.LocaleChangedHandler count = () => changes++;
			ZLocManager.LocaleChanged += count;
			try
			{
				Assert.Equal("OK", ZLoc.T2("Dialogs", "Okay"));
				Assert.Equal("Welcome to the farm, player 7!", ZLoc.T2("Dialogs", "Welcome_Player", "playerId", 7));
				// The token for wheat's name with count 3 is passed into another text and is
				// rendered again in French after the switch.
				ILocalizerToken sheaves = ZLoc.TK("Item", "wheat_name", string.Empty, 3);
				Assert.Equal("You harvested 3 sheaves of wheat.", ZLoc.T2("Dialogs", "Harvest_Count", "count", 3, "thing", sheaves));

				Assert.True(ZLocManager.Instance.SwitchLocale("fr_FR"));

				Assert.Equal(1, changes);
				Assert.Equal("D'accord", ZLoc.T2("Dialogs", "Okay"));
				Assert.Equal("Vous avez récolté 3 gerbes de blé.", ZLoc.T2("Dialogs", "Harvest_Count", "count", 3, "thing", sheaves));
				// Switching returns true only on a change: the current locale or an unknown one
				// returns false.
				Assert.False(ZLocManager.Instance.SwitchLocale("fr_FR"));
				Assert.False(ZLocManager.Instance.SwitchLocale("xx_XX"));
			}
			finally
			{
				ZLocManager.LocaleChanged -= count;
			}
		}

		[Fact]
		public void MissingKeysAreBracketedAndNumberedItemKeysFallBackToTheFirst()
		{
			Boot();
			EngineLoop.RunFrames(1);
			ZLocManager.Instance.SwitchLocale("en_US");

			Assert.Equal("[No_Such_Key]", ZLoc.T("Dialogs", "No_Such_Key"));
			Assert.False(ZLoc.Exists("Item", "wheat_03_name"));
			// wheat_03_name does not exist, yet T answers it with the text of the first numbered
			// key.
			Assert.Equal("Golden Wheat", ZLoc.T("Item", "wheat_03_name"));
			// A placeholder with no argument given comes back unfilled.
			Assert.Equal("+{amount} XP", ZLoc.T("Dialogs", "XpToaster_CellLabel"));
		}
	}
}
