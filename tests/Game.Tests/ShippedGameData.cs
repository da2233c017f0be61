/*
 * Builds in code the whole game-data database that the tests boot against. Source fills one
 * dictionary from id to proto entry: first with entries written inline, then through helper
 * methods that add more entries or change ones already present. It returns the dictionary wrapped
 * in a ProtoDatabase. Write serializes a database to bytes with SVProtoSerializer2, and
 * RepositoryFile turns a path relative to the folder holding Game.sln into a full path. Entries
 * refer to each other only through these id strings, for example a quest's reward item or an
 * event's loot table.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The source of the game data that ships in 001_Wellezo/Data/GameData/ProtoDatabase.bytes.
	/// The file is this database as SVProtoSerializer2 writes it; run the tests with
	/// GAME_DATA_WRITE=1 to write it again after changing the source.
	/// </summary>
	public class ShippedGameData
	{
		/// <summary>
		/// Keys are the ids that the game and the tests look entries up by, as
		/// GetDataByTypeAndId&lt;ProtoInventoryItem&gt;("wheat") does. Entries are set through the
		/// indexer, so writing a key a second time replaces the earlier entry without an error.
		/// Each call builds new objects, so the database returned shares no entry with one from an
		/// earlier call.
		/// </summary>
		public static ProtoDatabase Source()
		{
			var datas = new Dictionary<string, ProtoData>();
			// The currency settings name item ids defined below. cash is the hard currency, and
			// PlayerStateTests sees a cash shortfall reported through NeedMorePremiumCurrency;
			// coins is the soft currency.
			datas["HardCostCurrency"] = new ProtoSetting { stringValue = "cash" };
			datas["SoftCostCurrency"] = new ProtoSetting { stringValue = "coins" };
			datas["SpecialCurrencies"] = new ProtoSetting { stringValue = "tickets" };
			// Settings hold text that the game parses where it reads them. A new player starts
			// with these 250 coins, the amount the player-state and network tests count from.
			datas["StartingCoins"] = new ProtoSetting { stringValue = "250" };
			// The item-notify dialog waits for this delay: in PlayerStateTests it is not yet
			// queued after 30 frames but is after 70.
			datas["NotifyDelay"] = new ProtoSetting { stringValue = "2" };
			datas["FBConnectIncentiveAmount"] = new ProtoSetting { stringValue = "10" };
			// True whatever the clock says, because 1767225600 + 604800 is greater than 1767225600
			// and the two literals differ. ProtoExpressionTests relies on this to see
			// ToggleActiveByExpression show its object and the negated toggle hide its own.
			datas["HarvestBannerVisible"] = new ProtoSetting { expressionValue = new ProtoExpression("1767225600 + 7 * 86400 > 1767225600 && 'harvest' != 'winter'") };
			datas["Gift_WL_inventory"] = new ProtoSetting { stringValue = "wheat,5;egg" };
			datas["Gift_WL_inventory_InviteReward"] = new ProtoSetting { stringValue = "coins,50" };
			datas["SocialGiftExpirationSeconds"] = new ProtoSetting { stringValue = "604800" };
			datas["InvitesV2MaxStoryMoments"] = new ProtoSetting { stringValue = "5" };
			datas["tt_boost_collection_onoff"] = new ProtoExperiment { defaultValue = 1, fetchFromServer = true };
			datas["tt_xp_boost_pricing"] = new ProtoExperiment { defaultValue = 2 };
			// Each level's xpRequirement is the total xp at which that level is reached.
			// PlayerStateTests checks this: 9 xp stays at level 1, 34 reaches level 3 (30 <= 34 <
			// 60), and 484 passes 450, level 10's requirement and the highest defined. The HUD
			// tests use 280 xp for level 8 and 360 for level 9.
			datas["level_1"] = new ProtoLevel { level = 1, xpRequirement = 0 };
			datas["level_2"] = new ProtoLevel { level = 2, xpRequirement = 10 };
			datas["level_3"] = new ProtoLevel { level = 3, xpRequirement = 30 };
			datas["level_4"] = new ProtoLevel { level = 4, xpRequirement = 60 };
			datas["level_5"] = new ProtoLevel { level = 5, xpRequirement = 100 };
			datas["level_6"] = new ProtoLevel { level = 6, xpRequirement = 150 };
			datas["level_7"] = new ProtoLevel { level = 7, xpRequirement = 210 };
			datas["level_8"] = new ProtoLevel { level = 8, xpRequirement = 280 };
			datas["level_9"] = new ProtoLevel { level = 9, xpRequirement = 360 };
			datas["level_10"] = new ProtoLevel { level = 10, xpRequirement = 450 };
			datas["coins"] = new ProtoInventoryItem { icon = "icon_coins" };
			datas["cash"] = new ProtoInventoryItem { icon = "icon_cash" };
			datas["xp"] = new ProtoInventoryItem { icon = "icon_xp" };
			// tickets is the only item here with a customNotifyExpression. Because it is always
			// true, a first gain of tickets opens the item-notify dialog, while egg never gets
			// one.
			datas["tickets"] = new ProtoInventoryItem { icon = "icon_tickets", customNotifyExpression = new ProtoExpression("true") };
			// egg counts toward the barn through showInBarn, so 20 eggs plus 10 more overflow
			// storage_barn_1's 25 by 5. wheat is shown in the silo instead. Its visibleExpression
			// reads wheat's own fields through @: sellPrice 2 gives 2 * 10 = 20 >= 20.
			datas["egg"] = new ProtoInventoryItem { icon = "icon_egg", sellPrice = 5, levelUnlock = 2, showInBarn = true, hardCashPrice = 2 };
			datas["wheat"] = new ProtoInventoryItem { icon = "icon_wheat", sellPrice = 2, levelUnlock = 1, showInSilo = true, hardCashPrice = 1, source1 = "wheat_field", visibleExpression = new ProtoExpression("@levelUnlock <= 1 && @sellPrice * 10 >= 20") };
			// Storage levels are keyed by type and level. Only the level-2 barn and silo carry an
			// upgrade cost (100 coins), and no level 3 exists, so a second barn upgrade is
			// refused.
			datas["storage_barn_1"] = new ProtoStorageLevel { type = FarmStorageType.Barn, level = 1, totalItems = 25 };
			datas["storage_barn_2"] = new ProtoStorageLevel { type = FarmStorageType.Barn, level = 2, totalItems = 50, upgradeCosts = new[] { new KeyValuePair<string, int>("coins", 100) } };
			datas["storage_silo_1"] = new ProtoStorageLevel { type = FarmStorageType.Silo, level = 1, totalItems = 25 };
			datas["twitter_share"] = new ProtoTwitterPackage();
			// Fixed drops always come, and xp's amount is the expression 2 * 5 = 10, which
			// PeekRewards already reports. The random egg and cash share the xorGroup bonus, so
			// one roll gives at most one of them even though each has a 0.5 drop rate. The harvest
			// boosts, the festival's phase and its bonus quest reuse this table.
			datas["loot_harvest"] = new ProtoLootTable
			{
				fixedDrops = new[] { new ProtoFixedLootInfo { item = "wheat", amount = 3 }, new ProtoFixedLootInfo { item = "xp", amountExpression = new ProtoExpression("2 * 5") } },
				randomDrops = new[]
				{
					new ProtoRandomLootInfo { item = "egg", amount = 1, dropRate = 0.5f, xorGroup = "bonus" },
					new ProtoRandomLootInfo { item = "cash", amount = 1, dropRate = 0.5f, xorGroup = "bonus" }
				}
			};
			// Starts by itself on a new player's boot and runs its start actions in this order: a
			// one-second wait, a dialog with body key Quest_Welcome_Body and an Okay button,
			// raising SeenWelcome to at least 1, then the welcome_read event. That event meets the
			// task's amount of 1, and with autoComplete the quest finishes and grants 5 wheat.
			// QuestTests sees the flag still at 0 until the dialog's button is clicked.
			datas["quest_welcome"] = new ProtoQuest
			{
				visible = true,
				questLine = "intro",
				autoStart = true,
				autoComplete = true,
				tasks = new[] { new ProtoQuestTask("welcome_task", "quest_welcome") { type = QuestTaskType.GenericEvent, param = "welcome_read", amount = 1 } },
				onStartActions = new[]
				{
					new SVProtoAction { actionType = "WaitForSecondsAction", param1 = "1" },
					new SVProtoAction { actionType = "ShowBasicDialogAction", param1 = "Quest_Welcome_Body", param2 = "Okay" },
					new SVProtoAction { actionType = "EnsureMinimumResource", param1 = "flags", param2 = "SeenWelcome", param3 = "1" },
					new SVProtoAction { actionType = "DispatchGenericEventAction", param1 = "welcome_read" }
				},
				rewards = new[] { new ProtoQuestReward("wheat", 5) }
			};
			// The first start action shows the terms dialog and the last raises tos_done, which
			// meets the only task. After a new player quits with that dialog open, the next boot
			// finds the terms acknowledged and this quest completed.
			datas["quest_tos"] = new ProtoQuest
			{
				questLine = "ftue",
				isFTUE = true,
				autoStart = true,
				autoComplete = true,
				tasks = new[] { new ProtoQuestTask("tos_task", "quest_tos") { type = QuestTaskType.GenericEvent, param = "tos_done", amount = 1 } },
				onStartActions = new[]
				{
					new SVProtoAction { actionType = "ShowToSDialogAction" },
					new SVProtoAction { actionType = "DespawnTemporaryPrefab" },
					new SVProtoAction { actionType = "DispatchGenericEventAction", param1 = "tos_done" }
				}
			};
			// Event windows are expressions in Unix seconds; this one ends 7 * 86400 seconds, one
			// week, after it starts. Its only phase pairs quest_welcome with loot_harvest.
			// TimedEvents later adds a bonus quest and a bonus reward dialog to this same object.
			datas["event_harvest_festival"] = new ProtoCraftingEventV2
			{
				levelUnlock = 2,
				startTimestamp = new ProtoExpression("1767225600"),
				endTimestamp = new ProtoExpression("1767225600 + 7 * 86400"),
				lastChanceTimeSeconds = 3600,
				lastChanceBuyPrice = 25,
				lastChanceBuyCurrency = "cash",
				RewardDialog = "UI-Prefabs-F2M/Crafting_Reward",
				phases = new[]
				{
					new ProtoCraftingEventV2Phase { phaseId = "phase_1", phaseQuestId = "quest_welcome", rewardsLootTableId = "loot_harvest", buyThroughDiscount = 0.5f }
				}
			};
			// Avatar_default sets no price; the other two cost 100 coins and 5 cash.
			datas["Avatar_default"] = new ProtoAvatar();
			datas["Avatar_farmer"] = new ProtoAvatar { currency = "coins", amount = 100, icon = "avatar_farmer" };
			datas["Avatar_captain"] = new ProtoAvatar { currency = "cash", amount = 5, icon = "avatar_captain" };
			// Maps a UI component's type name to the prefab path used for it. SocialAndStore,
			// ClubsAndCruise and CruiseShip add to this same dictionary later. The last two use
			// Add, which throws ArgumentException for a name that is already present.
			datas["UIManagerData"] = new ProtoUIManagerData { prefabNameFromComponentType = new Dictionary<string, string> { { "AvatarCustomizationViewModel", "AvatarCustomization" }, { "BeachClubDialog", "UI-Prefabs/BeachClubDialog" } } };
			// Settings for the escalating starter offer, whose three packs follow.
			datas["BuyPage_EscalatingStarterPack_OnOff"] = new ProtoSetting { expressionValue = new ProtoExpression("true") };
			datas["BuyPage_Starter_NumEscalations"] = new ProtoSetting { stringValue = "2" };
			datas["BuyPage_Starter_Pricing"] = new ProtoSetting { stringValue = "0" };
			datas["BuyPage_Starter_CooldownHours"] = new ProtoSetting { stringValue = "24" };
			datas["BuyPage_Starter_Discount"] = new ProtoSetting { stringValue = "100" };
			datas["BuyPage_Starter_ResetOnOff"] = new ProtoSetting { stringValue = "1" };
			datas["tt_starterpack_UIrevamp"] = new ProtoExperiment { defaultValue = 1 };
			// Three packs of one starter group, each smaller than the one before: 2000 coins and
			// 10 cash, then 1200 and 6, then 800 and 4.
			datas["starterpack_01"] = StarterPack("starterpack_01", 2000, 10);
			datas["starterpack_02"] = StarterPack("starterpack_02", 1200, 6);
			datas["starterpack_03"] = StarterPack("starterpack_03", 800, 4);
			datas["coins_small"] = new ProtoInAppPurchase { itemCode = "coins_small", cardType = IAPCardType.Coins, showToUser = true, currencyAmounts = new[] { new KeyValuePair<string, int>("coins", 300) } };
			// The flash sale is marked as a sale item at 50 percent off, for 6000 coins.
			datas["flashsale_coins"] = new ProtoInAppPurchase { itemCode = "flashsale_coins", cardType = IAPCardType.Coins, showToUser = true, isSaleItem = true, percentOff = 50, currencyAmounts = new[] { new KeyValuePair<string, int>("coins", 6000) } };
			// Message-of-the-day cards carry a levelRequirement. This one shows starterpack_01 and
			// has an autopop cooldown of 86400 seconds, one day.
			datas["motd_starterpack"] = new ProtoMotd { cardType = MotdCardType.StarterPackAndroid, cardDataProtoId = "starterpack_01", levelRequirement = 1, autopopCooldownSeconds = 86400 };
			datas["motd_elbowgrease"] = new ProtoMotd { cardType = MotdCardType.ElbowGrease, levelRequirement = 2 };
			datas["motd_freegift"] = new ProtoMotd { cardType = MotdCardType.FreeGiftWithPurchase, marketItemId = "egg", levelRequirement = 1 };
			datas["AllianceEligibilityLevel"] = new ProtoSetting { stringValue = "2" };
			datas["AllianceEdictCooldownSeconds"] = new ProtoSetting { stringValue = "3600" };
			datas["BeachClubMinCreateLevel"] = new ProtoSetting { stringValue = "3" };
			datas["BeachClubEgoMinCreateLevel"] = new ProtoSetting { stringValue = "4" };
			datas["AllianceCreationCost"] = new ProtoSetting { stringValue = "200" };
			datas["MOTD_RecommendedCoOpsGem_Reward"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "cash", amount = 5 } } };
			// Bucket lists are semicolon-separated numbers held as text. The three weight
			// fallbacks, 0.3, 0.5 and 0.2, add up to 1, and member counts run from 1 to 29.
			datas["Matchmaking"] = new ProtoMatchmaking
			{
				MADBuckets = "5;20;50", LoginsBuckets = "3;7;14", LevelBuckets = "2;3;5", MADWeightFallback = "0.3", LoginsWeightFallback = "0.5", CurrentLevelWeightFallback = "0.2",
				minimumNumberOfMembers = 1, maximumNumberOfMembers = 29, guildInviteStatus = "OPEN", masterOnOff = "on", alliancePlayerValuesUpdateFrequency = 86400
			};
			datas["farmhand_01"] = new ProtoHero { canLend = true };
			// The co-op event lasts 14 days from its start. Its two challenges last 7 days each,
			// and the second starts at start + 7 * 86400, exactly when the first ends.
			// EventScreens sets its main dialog and tab.
			datas["coop_barn_raising"] = new ProtoCoopEventV2
			{
				levelUnlock = 1,
				startTimestamp = new ProtoExpression("1893456000"),
				endTimestamp = new ProtoExpression("1893456000 + 14 * 86400"),
				challenges = new[]
				{
					new ProtoCoopChallenge { challengeId = "coop_week_1", startTime = new ProtoExpression("1893456000"), duration = new ProtoExpression("7 * 86400") },
					new ProtoCoopChallenge { challengeId = "coop_week_2", startTime = new ProtoExpression("1893456000 + 7 * 86400"), duration = new ProtoExpression("7 * 86400") }
				},
				themes = new[] { new ProtoCoopChallengeTheme { themeId = "theme_orchard" }, new ProtoCoopChallengeTheme { themeId = "theme_dairy" } }
			};
			// Like lb_points below, this event point item has a cleanup expression that negates
			// isStateMachineActiveForAll for its own event.
			datas["c4_points"] = new ProtoInventoryItem { icon = "icon_c4_points", sellPrice = 1, eventCleanupExpression = new ProtoExpression("!isStateMachineActiveForAll('c4_bingo')") };
			datas["c4_crops"] = new ProtoConnect4CategorySet { items = new[] { new ProtoConnect4CategoryItem { item = "wheat", weight = 1, amountExp = new ProtoExpression("2"), pointsUnit = 1, coinsUnit = 2, xpUnit = 1 } } };
			// Each board holds 16 offers, one for each value of Enumerable.Range(0, 16), all of
			// category c4_crops; the second board's buy-through price is 30 instead of 20.
			datas["c4_board_1"] = new ProtoConnect4OfferSet { buyThroughPrice = 20, offers = Enumerable.Range(0, 16).Select(i => new ProtoConnect4Offer { category = "c4_crops" }).ToArray() };
			datas["c4_board_2"] = new ProtoConnect4OfferSet { buyThroughPrice = 30, offers = Enumerable.Range(0, 16).Select(i => new ProtoConnect4Offer { category = "c4_crops" }).ToArray() };
			// The prize tables grow with the multiple: 10, 20 and 30 coins for the 1x, 2x and 3x
			// boxes that c4_bingo names.
			datas["c4_prize_1x"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "coins", amount = 10 } } };
			datas["c4_prize_2x"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "coins", amount = 20 } } };
			datas["c4_prize_3x"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "coins", amount = 30 } } };
			datas["c4_phase_1_reward"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "cash", amount = 5 } } };
			datas["c4_phase_2_reward"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "egg", amount = 3 } } };
			// The small FTUE quests here and below share one shape: a basic dialog, then an event
			// that meets their only task, so autoComplete finishes them right after the dialog's
			// actions. Unlike quest_welcome, none of them sets autoStart.
			datas["c4_intro"] = new ProtoQuest
			{
				questLine = "c4_ftue",
				autoComplete = true,
				tasks = new[] { new ProtoQuestTask("c4_intro_task", "c4_intro") { type = QuestTaskType.GenericEvent, param = "c4_intro_read", amount = 1 } },
				onStartActions = new[]
				{
					new SVProtoAction { actionType = "ShowBasicDialogAction", param1 = "c4_intro_body", param2 = "Okay" },
					new SVProtoAction { actionType = "DispatchGenericEventAction", param1 = "c4_intro_read" }
				}
			};
			datas["c4_end"] = new ProtoQuest
			{
				questLine = "c4_ftue",
				autoComplete = true,
				tasks = new[] { new ProtoQuestTask("c4_end_task", "c4_end") { type = QuestTaskType.GenericEvent, param = "c4_end_read", amount = 1 } },
				onStartActions = new[]
				{
					new SVProtoAction { actionType = "ShowBasicDialogAction", param1 = "c4_end_body", param2 = "Okay" },
					new SVProtoAction { actionType = "DispatchGenericEventAction", param1 = "c4_end_read" }
				}
			};
			// Ties together its intro and end quests, two phases with milestones of 20 and 40
			// points, the two boards, and the three prize tables. Points come as c4_points, at 5,
			// 12 or 20 for the three multiples.
			datas["c4_bingo"] = new ProtoConnect4EventV2
			{
				levelUnlock = 1,
				startTimestamp = new ProtoExpression("1893456000"),
				endTimestamp = new ProtoExpression("1893456000 + 14 * 86400"),
				introFTUEQuestId = "c4_intro",
				endFTUEQuestId = "c4_end",
				GemDialog = "UI-Prefabs-F2M/Bingo_Main",
				RewardDialog = "UI-Prefabs-F2M/Bingo_PhaseReward",
				CleanupDialog = "UI-Prefabs-F2M/Bingo_Cleanup",
				CleanupDialogWithNoCoin = "UI-Prefabs-F2M/Bingo_CleanupNoCoin",
				phases = new[]
				{
					new ProtoConnect4EventV2Phase { phaseId = "c4_phase_1", rewardsLootTableId = "c4_phase_1_reward", mileStonePoints = new ProtoExpression("20") },
					new ProtoConnect4EventV2Phase { phaseId = "c4_phase_2", rewardsLootTableId = "c4_phase_2_reward", mileStonePoints = new ProtoExpression("40") }
				},
				offerSets = new[] { "c4_board_1", "c4_board_2" },
				eventPointsItem = "c4_points",
				pointsReward1x = new ProtoExpression("5"),
				pointsReward2x = new ProtoExpression("12"),
				pointsReward3x = new ProtoExpression("20"),
				prizeBoxReward1x = "c4_prize_1x",
				prizeBoxReward2x = "c4_prize_2x",
				prizeBoxReward3x = "c4_prize_3x"
			};
			// lb_points also sets isEventPoint, as festival_points and geode_points do.
			datas["lb_points"] = new ProtoInventoryItem { icon = "icon_lb_points", isEventPoint = true, sellPrice = 1, eventCleanupExpression = new ProtoExpression("!isStateMachineActiveForAll('lb_event')") };
			datas["lb_gold_reward"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "cash", amount = 20 } } };
			datas["lb_silver_reward"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "cash", amount = 10 } } };
			datas["lb_bronze_reward"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "coins", amount = 100 } } };
			datas["lb_notrophy_reward"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "coins", amount = 10 } } };
			// The four tiers run from percentile 100 down to 10, from notrophy to gold. One array
			// serves both stages below, so a change to it applies to both.
			ProtoLeaderboardRewardTier[] lbTiers =
			{
				new ProtoLeaderboardRewardTier { tierId = "notrophy", lootTableId = "lb_notrophy_reward", iconName = "icon_notrophy", rankPercentile = 100 },
				new ProtoLeaderboardRewardTier { tierId = "bronze", lootTableId = "lb_bronze_reward", iconName = "icon_bronze", rankPercentile = 60 },
				new ProtoLeaderboardRewardTier { tierId = "silver", lootTableId = "lb_silver_reward", iconName = "icon_silver", rankPercentile = 30 },
				new ProtoLeaderboardRewardTier { tierId = "gold", lootTableId = "lb_gold_reward", iconName = "icon_gold", rankPercentile = 10 }
			};
			// Stage 1 runs from day 0 to day 3 of the event and stage 2 from day 4 to day 7,
			// leaving a day between them. Both use the same leaderboardServerKey and differ only
			// in the suffix. The suffix expression is the quoted text '1' or '2', so it evaluates
			// to a string rather than a number.
			datas["lb_stage_1"] = new ProtoLeaderboard { startTime = new ProtoExpression("1893456000"), endTime = new ProtoExpression("1893456000 + 3 * 86400"), leaderboardServerKey = "lb_event_stage", leaderboardServerKeySuffix = new ProtoExpression("'1'"), tierSelector = new ProtoExpression("'tier_a'"), inventoryPointKey = "lb_points", rewardTiers = lbTiers };
			datas["lb_stage_2"] = new ProtoLeaderboard { startTime = new ProtoExpression("1893456000 + 4 * 86400"), endTime = new ProtoExpression("1893456000 + 7 * 86400"), leaderboardServerKey = "lb_event_stage", leaderboardServerKeySuffix = new ProtoExpression("'2'"), tierSelector = new ProtoExpression("'tier_a'"), inventoryPointKey = "lb_points", rewardTiers = lbTiers };
			// Builds three FTUE quests whose ids fix every other name: lb_intro_1, for example,
			// gets task lb_intro_1_task, dialog key lb_intro_1_body and completion event
			// lb_intro_1_read.
			foreach (string quest in new[] { "lb_intro_1", "lb_intro_2", "lb_end" })
			{
				datas[quest] = new ProtoQuest
				{
					questLine = "lb_ftue",
					autoComplete = true,
					tasks = new[] { new ProtoQuestTask(quest + "_task", quest) { type = QuestTaskType.GenericEvent, param = quest + "_read", amount = 1 } },
					onStartActions = new[]
					{
						new SVProtoAction { actionType = "ShowBasicDialogAction", param1 = quest + "_body", param2 = "Okay" },
						new SVProtoAction { actionType = "DispatchGenericEventAction", param1 = quest + "_read" }
					}
				};
			}
			datas["lb_boost_50"] = new ProtoInventoryItem { icon = "icon_lb_boost_50" };
			// A 1800-second boost in group lb_event, used up from an lb_boost_50 item. Its id is
			// the group followed by _Boost_EventPoints_50, the same pattern as the festival's
			// points boost.
			datas["lb_event_Boost_EventPoints_50"] = new ProtoBoost { duration = 1800, groupId = "lb_event", consumableItemId = "lb_boost_50", icon = "icon_lb_boost_50", mods = new ProtoBoostModifier[] { new BoostModEventPoints { amount = 50 } } };
			// One order slot at a time, with a 600-second refresh after a skip. The lb_orders
			// sequence starts with wheat:2 paying lb_points:10 and coins:5. OrderCellTests shows
			// this order with CoinAmt 5, completable once 2 wheat are held. The second order asks
			// for wheat:1, pays lb_points:20, and sets rushedTimeSeconds to 3600.
			datas["lb_event_orderboard"] = new ProtoOrderboard
			{
				numOrderSlotsExpression = new ProtoExpression("1"),
				skipRefreshSecondsExpression = new ProtoExpression("600"),
				scriptedOrderSequences = new[]
				{
					new ProtoScriptedOrder { sequenceId = "lb_orders", tasks = "wheat:2", rewards = "lb_points:10,coins:5" },
					new ProtoScriptedOrder { sequenceId = "lb_orders", tasks = "wheat:1", rewards = "lb_points:20", rushedTimeSeconds = 3600 }
				}
			};
			// The leaderboard event lasts 8 days, which covers both stages from day 0 to day 7.
			// Each stage names its leaderboard entry and its intro quest.
			datas["lb_event"] = new ProtoLeaderboardEventV2
			{
				levelUnlock = 1,
				startTimestamp = new ProtoExpression("1893456000"),
				endTimestamp = new ProtoExpression("1893456000 + 8 * 86400"),
				endFTUEQuestId = "lb_end",
				GemDialog = "UI-Prefabs-F2M/Leaderboard_Main",
				RewardDialog = "UI-Prefabs-F2M/Leaderboard_StageReward",
				eventPointsItemId = "lb_points",
				leaderboardStages = new[]
				{
					new ProtoLeaderboardStage { leaderboardId = "lb_stage_1", introFTUEQuestId = "lb_intro_1" },
					new ProtoLeaderboardStage { leaderboardId = "lb_stage_2", introFTUEQuestId = "lb_intro_2" }
				}
			};
			datas["wc_points"] = new ProtoInventoryItem { icon = "icon_wc_points" };
			datas["wc_reel_boost"] = new ProtoInventoryItem { icon = "icon_wc_reel_boost" };
			// Each triple is a table id, an item, and an amount held as text and parsed with
			// int.Parse; wc_gold_reward, for example, becomes one fixed drop of 5 cash. Text that
			// isn't a number in the third place throws FormatException when Source runs.
			foreach (string[] loot in new[] { new[] { "wc_bronze_reward", "coins", "50" }, new[] { "wc_silver_reward", "coins", "100" }, new[] { "wc_gold_reward", "cash", "5" }, new[] { "wc_rank_1_reward", "cash", "30" }, new[] { "wc_rank_2_reward", "cash", "20" }, new[] { "wc_rank_3_reward", "cash", "10" }, new[] { "wc_promote_reward", "egg", "2" }, new[] { "wc_reel_loot", "wc_reel_boost", "1" } })
			{
				datas[loot[0]] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = loot[1], amount = int.Parse(loot[2]) } } };
			}
			// Bronze promotes its top 3 to silver, paying wc_promote_reward, and pays ranks 1 to 3
			// with 30, 20 and 10 cash. Silver demotes back to bronze with a default rank of 8.
			datas["wc_league_bronze"] = new ProtoRealLeague
			{
				leagueCategory = LeagueCategory.Bronze,
				leagueLevel = 1,
				leagueIcon = "icon_league_bronze",
				promoteRank = 3,
				promoteToLeague = "wc_league_silver",
				promoteLootTableId = "wc_promote_reward",
				rewards = new[] { new ProtoRealLeagueReward { id = "bronze_1", rank = 1, lootTableId = "wc_rank_1_reward" }, new ProtoRealLeagueReward { id = "bronze_2", rank = 2, lootTableId = "wc_rank_2_reward" }, new ProtoRealLeagueReward { id = "bronze_3", rank = 3, lootTableId = "wc_rank_3_reward" } }
			};
			datas["wc_league_silver"] = new ProtoRealLeague { leagueCategory = LeagueCategory.Silver, leagueLevel = 1, leagueIcon = "icon_league_silver", demoteToLeague = "wc_league_bronze", demoteRankDefault = 8 };
			// The tournament board starts at a fixed timestamp and runs in periods of 7 * 86400
			// seconds across both leagues.
			datas["wc_tournament_board"] = new ProtoRealLeaderboard { startDateTimestamp = 1767225600, periodSeconds = 7 * 86400, leaderboardServerKey = "wc_tournament", leagueProtoIds = new[] { "wc_league_bronze", "wc_league_silver" } };
			datas["wc_tuning"] = new ProtoExperiment { defaultValue = 0, fetchFromServer = true };
			datas["wc_intro"] = new ProtoQuest
			{
				questLine = "wc_ftue",
				autoComplete = true,
				tasks = new[] { new ProtoQuestTask("wc_intro_task", "wc_intro") { type = QuestTaskType.GenericEvent, param = "wc_intro_read", amount = 1 } },
				onStartActions = new[]
				{
					new SVProtoAction { actionType = "ShowBasicDialogAction", param1 = "wc_intro_body", param2 = "Okay" },
					new SVProtoAction { actionType = "DispatchGenericEventAction", param1 = "wc_intro_read" }
				}
			};
			// Runs 5 * 365 days from its start, with 7-day challenges and a 3600-second cooldown.
			// The threshold's three tier multipliers (1, 2 and 4) match in number the three reward
			// tiers, 0 to 2. Its experiment wc_tuning has variants 0 and 1, and madMultipliers is
			// an empty array rather than null.
			datas["weekly_challenge"] = new ProtoWeeklyChallengeEventV2
			{
				levelUnlock = 2,
				startTimestamp = new ProtoExpression("1767225600"),
				endTimestamp = new ProtoExpression("1767225600 + 5 * 365 * 86400"),
				introFTUEQuestId = "wc_intro",
				RewardDialog = "UI-Prefabs-F2M/WeeklyChallenge_Reward",
				challengeTimeSeconds = 7 * 86400,
				coolDownTimeSeconds = 3600,
				eventPointsItemId = "wc_points",
				thresholds = new[]
				{
					new ProtoWeeklyChallengeEventV2Threshold { tierBaseValue = new ProtoExpression("100"), tierMultipliers = new[] { 1f, 2f, 4f }, LvlPctAdd_MinLvl = 2, LvlPctAdd_MaxLvl = 12, LvlPctAdd_MinPct = 0, LvlPctAdd_MaxPct = 100, madMultipliers = new float[0], experimentName = "wc_tuning", variants = new[] { 0, 1 } }
				},
				rewardTiers = new[]
				{
					new ProtoWeeklyChallengeRewardTier { tierIdx = 0, lootTableId = "wc_bronze_reward" },
					new ProtoWeeklyChallengeRewardTier { tierIdx = 1, lootTableId = "wc_silver_reward" },
					new ProtoWeeklyChallengeRewardTier { tierIdx = 2, lootTableId = "wc_gold_reward" }
				},
				tournamentConfigs = new[]
				{
					new ProtoWeeklyChallengeTournament
					{
						// A spin costs 5 cash and a respin 3. wc_reel_loot serves as both the reel
						// table and the teaser table, and gives one wc_reel_boost, which is also
						// the reel's free-spin item.
						id = "wc_tournament",
						realLeaderboardId = "wc_tournament_board",
						fauxLeaderboardId = string.Empty,
						tournamentBuffReels = new[] { new ProtoRewardReel { lootTableId = "wc_reel_loot", spinCostItem = "cash", spinCostAmount = 5, respinCostItem = "cash", respinCostAmount = 3, freeSpinItem = "wc_reel_boost", teaserLootTableId = "wc_reel_loot", minTeaserCount = 1, firstTeaserItemId = "wc_reel_boost" } }
					}
				}
			};
			datas["festival_points"] = new ProtoInventoryItem { icon = "icon_festival_points", isEventPoint = true, forEventId = "event_harvest_festival" };
			datas["loot_animal"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "xp", amount = 5 } } };
			// A one-hour boost bought for 10 cash. The first modifier applies multiplier 2 to
			// wheat from the sources loot_harvest and wheat; the second applies MULTIPLY with
			// amount 50 to coins costs. Waterfall_Boost and Animal_XP_2X_Boost use the same
			// doubling modifier on other sources.
			datas["Boost_Harvest_2X"] = new ProtoBoost
			{
				duration = 3600,
				currency = "cash",
				price = new ProtoExpression("10"),
				icon = "icon_boost_harvest",
				mods = new ProtoBoostModifier[]
				{
					new BoostModDoobers { sourceIds = new[] { "loot_harvest", "wheat" }, itemId = "wheat", operation = BoostModDoobers.OPERATION.MULTIPLY, multiplier = 2 },
					new BoostModCost { currencyId = "coins", operation = BoostModCost.Operation.MULTIPLY, amount = 50 }
				}
			};
			// Lasts 7200 seconds (two hours) for 5 cash, is grouped with the harvest festival, and
			// adds 50 through its event-points modifier.
			datas["event_harvest_festival_Boost_EventPoints_50"] = new ProtoBoost
			{
				duration = 7200,
				groupId = "event_harvest_festival",
				currency = "cash",
				price = new ProtoExpression("5"),
				icon = "icon_boost_points",
				mods = new ProtoBoostModifier[] { new BoostModEventPoints { amount = 50 } }
			};
			// Lasts 43200 seconds (12 hours) and applies multiplier 2 to xp from loot_animal,
			// whose one fixed drop is 5 xp.
			datas["Animal_XP_2X_Boost"] = new ProtoBoost
			{
				duration = 43200,
				icon = "icon_boost_animal_xp",
				mods = new ProtoBoostModifier[] { new BoostModDoobers { sourceIds = new[] { "loot_animal" }, itemId = "xp", operation = BoostModDoobers.OPERATION.MULTIPLY, multiplier = 2 } }
			};
			datas["tt_xp_boost_master"] = new ProtoExperiment { defaultValue = 1, fetchFromServer = true };
			datas["tt_xp_boost_active_duration"] = new ProtoExperiment { defaultValue = 1 };
			datas["tt_xp_boost_dollar_spend"] = new ProtoExperiment { defaultValue = 1 };
			datas["AnimalXPBoostMin"] = new ProtoSetting { stringValue = "1" };
			datas["AnimalXPBoostMax"] = new ProtoSetting { stringValue = "15" };
			datas["FTUE_Screenshot"] = new ProtoQuest { questLine = "intro" };
			datas["animal_xp_boost_experiment_medium"] = new ProtoInAppPurchase { itemCode = "animal_xp_boost_experiment_medium", cardType = IAPCardType.Consumables };
			datas["BoostCollectionLevelUnlock"] = new ProtoSetting { stringValue = "2" };
			datas["boost_points"] = new ProtoInventoryItem { icon = "icon_boost_points" };
			datas["Boost_Collection_Bronze_Reward"] = new ProtoInventoryItem { icon = "icon_boost_bronze" };
			// Auto-starts only while isBoostCollectionActive() holds; QuestTests sees it active
			// right after the player reaches level 2, the BoostCollectionLevelUnlock setting. Its
			// one task is a ResourceChanged task on boost_points with amount 10, and it pays one
			// Boost_Collection_Bronze_Reward.
			datas["Boost_Collection_Series_01"] = new ProtoQuest
			{
				autoStart = true,
				autoComplete = true,
				requirements = new ProtoExpression("isBoostCollectionActive()"),
				tasks = new[] { new ProtoQuestTask("boost_points_task", "Boost_Collection_Series_01") { type = QuestTaskType.ResourceChanged, param = "boost_points", amount = 10 } },
				rewards = new[] { new ProtoQuestReward("Boost_Collection_Bronze_Reward", 1) }
			};
			datas["SocialBoostsBottleCostMultiplier"] = new ProtoSetting { stringValue = "1" };
			datas["SocialBoost_Bottle"] = new ProtoInventoryItem { icon = "icon_bottle" };
			datas["SocialBoost_Harvest"] = new ProtoInventoryItem { icon = "icon_social_boost_harvest" };
			// Two bottle offers. The first costs 100 coins, has a 3600-second cooldown, and gives
			// 3 scrolls with one RARE guaranteed. The second costs 10 cash, sets no cooldown, and
			// gives 10 scrolls with one ULTRA_RARE guaranteed.
			datas["SocialBoostManager"] = new ProtoSocialBoostManager
			{
				levelLock = 1,
				buyOffers = new[]
				{
					new SocialBoostBuyOffer { item = "SocialBoost_Bottle", costCurrency = "coins", costCountExpression = new ProtoExpression("100"), cooldown = 3600, scrollCount = 3, guaranteedType = ProtoBoostConfig.Rarity.RARE, guaranteedCount = 1 },
					new SocialBoostBuyOffer { item = "SocialBoost_Bottle", costCurrency = "cash", costCountExpression = new ProtoExpression("10"), scrollCount = 10, guaranteedType = ProtoBoostConfig.Rarity.ULTRA_RARE, guaranteedCount = 1 }
				}
			};
			// Links the SocialBoost_Harvest item to the loot_harvest target for 3600 seconds, with
			// an empty template and no extra activation costs.
			datas["Social_Boost_Harvest"] = new ProtoBoostConfig
			{
				item = "SocialBoost_Harvest",
				target = "loot_harvest",
				template = string.Empty,
				templateParams = new Dictionary<string, string>(),
				groupType = ProtoBoostConfig.Group.SOCIAL_BOOST,
				duration = 3600,
				icon = "icon_social_boost_harvest",
				additionalActivationCosts = new KeyValuePair<string, int>[0],
				socialboostType = "harvest"
			};
			// Each comma-separated entry is an id followed by two numbers, some of them
			// fractional; wheat_field and visitor_node each appear three times. Every id named has
			// an entry in this database, several only through FarmBoard, so renaming one means
			// changing it here as well.
			datas["StartingFarm"] = new ProtoSetting { stringValue = "silo -3 0,event_board 3 0,wheat_field -3 -3,wheat_field -1 -3,wheat_field 1 -3,feed_mill 4 3,rock 0 3,farm_path -6 2,beach_club 6 -3,cruise_dock 5.8 1.5,cruise_ship 5.5 3.8,waterfall_board -5.5 -3,daily_login_bonus_prop -5.5 4,watch_to_earn_prop -5.5 0.5,visitor_node -2 2,visitor_node 2 2,visitor_node -1 -1.3,water_pump 0 -5" };
			datas["farm_path"] = new ProtoBuilding { prefab = "Buildings/FarmPath" };
			// The daily chest's table gives 40 coins, the amount MerchantAndTreasureTests expects
			// after a tap opens the chest.
			datas["daily_chest"] = new ProtoTreasureChest { prefab = "Props/DailyTreasureChest", lootTableId = "daily_chest_loot" };
			datas["daily_chest_loot"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "coins", amount = 40 } } };
			datas["farmhand"] = new ProtoHero { heroType = HeroType.Hero, prefab = "Heroes/Farmhand", visual = "Heroes/farmhand_visual", visualUI = "Heroes/farmhand_ui", visualHeadUI = "Heroes/farmhand_head" };
			// wheat_field starts harvestable, with a 60-second recipe yielding wheat. feed_mill's
			// recipe takes 2 wheat and yields chicken_feed in 30 seconds.
			datas["wheat_field"] = new ProtoMill { groupName = "wheat_field", prefab = "Crops/WheatField", startHarvestable = true, recipeList = new[] { new ProtoMillRecipe { waitTime = 60, lootItem = "wheat" } } };
			datas["feed_mill"] = new ProtoMill { groupName = "feed_mill", prefab = "Buildings/FeedMill", recipeList = new[] { new ProtoMillRecipe { costs = new[] { new KeyValuePair<string, int>("wheat", 2) }, waitTime = 30, lootItem = "chicken_feed" } } };
			// Clearing the rock costs one pickaxe and pairs rock_loot with 2 in
			// multiRollLoottables. Only the rock has a final table (rock_final_loot, 1 cash); the
			// geode below has none.
			datas["rock"] = new ProtoObstacles
			{
				groupName = "rock",
				prefab = "Obstacles/Rock",
				removeDurationSeconds = 1,
				finalLootTableId = "rock_final_loot",
				clearingParts = new[] { new ProtoObstacleClearingPart { costItem = "pickaxe", costAmount = 1, multiRollLoottables = new[] { new KeyValuePair<string, int>("rock_loot", 2) } } }
			};
			datas["geode"] = new ProtoObstacles
			{
				groupName = "geode",
				prefab = "Obstacles/Geode",
				removeDurationSeconds = 1,
				clearingParts = new[] { new ProtoObstacleClearingPart { costItem = "pickaxe", costAmount = 1, multiRollLoottables = new[] { new KeyValuePair<string, int>("geode_loot", 1) } } }
			};
			datas["geode_loot"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "geode_shard", amount = 2 } } };
			// Geode shards carry itemProgressPoints 5; geode_loot gives 2 of them and
			// wreckage_loot gives 3.
			datas["geode_shard"] = new ProtoInventoryItem { icon = "icon_geode_shard", itemProgressPoints = 5 };
			datas["geode_points"] = new ProtoInventoryItem { icon = "icon_geode_points", isEventPoint = true, forEventId = "event_geode" };
			datas["event_geode_IntroCutscene"] = new ProtoQuest { questLine = "event_geode" };
			datas["tt_themed_content_parent"] = new ProtoExperiment { defaultValue = 2 };
			datas["wreckage_loot"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "geode_shard", amount = 3 }, new ProtoFixedLootInfo { item = "coins", amount = 2 } } };
			// Links theme_geode to event_geode, with a start expression of 0.
			datas["theme_geode"] = new ProtoThemedContent { nameLocKey = "theme_geode", eventId = "event_geode", startTimeExpression = new ProtoExpression("0"), endTimeExpression = new ProtoExpression("4102444800") };
			datas["rock_loot"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "coins", amount = 10 } } };
			datas["rock_final_loot"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "cash", amount = 1 } } };
			datas["pickaxe"] = new ProtoInventoryItem { icon = "icon_pickaxe", sellPrice = 1, levelUnlock = 1, showInBarn = true };
			datas["chicken_feed"] = new ProtoInventoryItem { icon = "icon_chicken_feed", sellPrice = 3, levelUnlock = 1, showInBarn = true, source1 = "feed_mill" };
			datas["silo"] = new ProtoBuilding { prefab = "Buildings/Silo" };
			datas["event_board"] = new ProtoBuilding { prefab = "Buildings/EventBoard" };
			// The unlock expression needs both isInAlliance() and playerLevel() >= 1.
			datas["CruiseShipUnlockExpression"] = new ProtoSetting { expressionValue = new ProtoExpression("isInAlliance() && playerLevel() >= 1") };
			datas["CruiseShipMinLevel"] = new ProtoSetting { stringValue = "1" };
			datas["CruiseShipMaxVisitors"] = new ProtoSetting { stringValue = "8" };
			datas["ArbitraryLargeLevel"] = new ProtoSetting { stringValue = "999" };
			datas["CruiseShipClubGoal"] = new ProtoSetting { stringValue = "400" };
			datas["CruiseShipMinOrders"] = new ProtoSetting { stringValue = "2" };
			// The three milestone percents, 0.25, 0.5 and 1, are as many as the cruise_milestone
			// tables that cruise_1's rewardMilestoneLootIds lists in order.
			datas["CruiseShip_Milestone_Percent_1"] = new ProtoSetting { stringValue = "0.25" };
			datas["CruiseShip_Milestone_Percent_2"] = new ProtoSetting { stringValue = "0.5" };
			datas["CruiseShip_Milestone_Percent_3"] = new ProtoSetting { stringValue = "1" };
			datas["cruise_milestone_1"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "coins", amount = 30 } } };
			datas["cruise_milestone_2"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "egg", amount = 2 } } };
			datas["cruise_milestone_3"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "cash", amount = 10 } } };
			datas["cruise_rank_1_reward"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "cash", amount = 25 } } };
			datas["cruise_rank_2_reward"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "coins", amount = 200 } } };
			datas["cruise_promote_reward"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "tickets", amount = 3 } } };
			// In the cruise leagues, bronze promotes rank 1 to silver and pays rank 1 25 cash and
			// rank 2 200 coins. Silver's promotion table gives 3 tickets.
			datas["cruise_league_bronze"] = new ProtoRealLeague
			{
				leagueCategory = LeagueCategory.Bronze,
				leagueLevel = 1,
				leagueIcon = "icon_league_bronze",
				promoteRank = 1,
				promoteToLeague = "cruise_league_silver",
				rewards = new[] { new ProtoRealLeagueReward { id = "cruise_bronze_1", rank = 1, lootTableId = "cruise_rank_1_reward" }, new ProtoRealLeagueReward { id = "cruise_bronze_2", rank = 2, lootTableId = "cruise_rank_2_reward" } }
			};
			datas["cruise_league_silver"] = new ProtoRealLeague { leagueCategory = LeagueCategory.Silver, leagueLevel = 2, leagueIcon = "icon_league_silver", demoteToLeague = "cruise_league_bronze", demoteRankDefault = 1, promoteLootTableId = "cruise_promote_reward" };
			// The theme's one visitor is named CruiseShip_Visitor_Surfer, the recipientId of every
			// order in cruise_orders, which CruiseShip adds.
			datas["cruise_theme_tropic"] = new ProtoCruiseShipTheme
			{
				themeBundleName = "tropic",
				shipVisualPath = "CruiseShip/Ship_Tropic",
				dockDressingVisualPath = "CruiseShip/Dock_Tropic",
				visitors = new List<ProtoCruiseShipVisitor> { new ProtoCruiseShipVisitor { themeId = "cruise_theme_tropic", visitorPrefab = "CruiseShip/Visitor_Surfer", visitorNames = new[] { "CruiseShip_Visitor_Surfer" } } }
			};
			// Its only action raises its own ShowCruiseShip event, so the quest completes without
			// showing a dialog.
			datas["FTUE_Repeatable_Cruise_Ship_Intro"] = new ProtoQuest
			{
				questLine = "cruise_ftue",
				autoComplete = true,
				tasks = new[] { new ProtoQuestTask("cruise_intro_task", "FTUE_Repeatable_Cruise_Ship_Intro") { type = QuestTaskType.GenericEvent, param = "ShowCruiseShip", amount = 1 } },
				onStartActions = new[] { new SVProtoAction { actionType = "DispatchGenericEventAction", param1 = "ShowCruiseShip" } }
			};
			datas["FTUE_Cruise_Ship"] = new ProtoQuest
			{
				questLine = "cruise_ftue",
				autoComplete = true,
				tasks = new[] { new ProtoQuestTask("cruise_ftue_task", "FTUE_Cruise_Ship") { type = QuestTaskType.GenericEvent, param = "cruise_ftue_read", amount = 1 } },
				onStartActions = new[]
				{
					new SVProtoAction { actionType = "ShowBasicDialogAction", param1 = "CruiseShip_FTUE_Body", param2 = "Okay" },
					new SVProtoAction { actionType = "DispatchGenericEventAction", param1 = "cruise_ftue_read" }
				}
			};
			datas["MOTD_CruiseShip_Intro"] = new ProtoMotd { prefab = "UI-Prefabs-F2M/CruiseShip/CruiseShip_IntroMotd", levelRequirement = 1 };
			datas["BoostScroll_Cruise_Happiness"] = new ProtoInventoryItem { icon = "icon_boost_cruise", purchaseCosts = new[] { new KeyValuePair<string, int>("cash", 20) } };
			datas["Social_Boost_Cruise_Happiness"] = new ProtoBoostConfig
			{
				item = "BoostScroll_Cruise_Happiness",
				target = "happiness",
				template = string.Empty,
				templateParams = new Dictionary<string, string>(),
				groupType = ProtoBoostConfig.Group.SOCIAL_BOOST,
				duration = 3600,
				icon = "icon_boost_cruise",
				additionalActivationCosts = new KeyValuePair<string, int>[0],
				socialboostType = "happiness"
			};
			// Runs 7 days from its start. It has order slots from 2 up to 4 with
			// slotGemCostExpression 10, and 600-second cooldowns for both orders and trashing. Its
			// intro quest and intro card are the FTUE_Cruise_Ship and MOTD_CruiseShip_Intro
			// entries above.
			datas["cruise_1"] = new ProtoCruiseShip
			{
				themeId = "cruise_theme_tropic",
				startTimestamp = 1893456000,
				durationSeconds = 7 * 86400,
				orderCooldownSeconds = 600,
				trashCooldownSeconds = 600,
				personalGoal = 3,
				numExcursion = 1,
				skipCoolDownCost = 5,
				slotGemCostExpression = new ProtoExpression("10"),
				startNumOrderSlots = 2,
				maxNumOrderSlots = 4,
				bonusHappiness = 50,
				introFtueId = "FTUE_Cruise_Ship",
				introMotd = "MOTD_CruiseShip_Intro",
				mainDialog = "UI-Prefabs-F2M/CruiseShip/CruiseShip_Main",
				cleanupDialog = "UI-Prefabs-F2M/CruiseShip/CruiseShip_ExpiredPopup",
				rewardMilestoneLootIds = new[] { "cruise_milestone_1", "cruise_milestone_2", "cruise_milestone_3" },
				leaderboardRewardId = "cruise_league_bronze"
			};
			// The three expansion parts have cash prices of 10, 5 and 2. The Asym settings map
			// rare to the deed, uncommon to the stake and common to the mallet.
			datas["expansion_deed"] = new ProtoInventoryItem { icon = "icon_expansion_deed", hardCashPrice = 10 };
			datas["expansion_stake"] = new ProtoInventoryItem { icon = "icon_expansion_stake", hardCashPrice = 5 };
			datas["expansion_mallet"] = new ProtoInventoryItem { icon = "icon_expansion_mallet", hardCashPrice = 2 };
			datas["AsymPartRare_exp_setting"] = new ProtoSetting { stringValue = "expansion_deed" };
			datas["AsymPartUncommon_exp_setting"] = new ProtoSetting { stringValue = "expansion_stake" };
			datas["AsymPartCommon_exp_setting"] = new ProtoSetting { stringValue = "expansion_mallet" };
			datas["loot_expansion"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "xp", amount = 10 } } };
			// Builds six identical plots, expansion_1_0 to expansion_6_0: 20 coins from level 1,
			// parts of 1 rare, 2 uncommon and 3 common, and 10 xp from loot_expansion. During the
			// sale QuestTests sees 10 coins, 1 deed, 1 stake and 2 mallets, and the 10 xp take a
			// new player to level 2.
			for (int x = 1; x <= 6; x++)
			{
				datas["expansion_" + x + "_0"] = new ProtoLandExpansion
				{
					unlockLevel = 1, unlockCoins = 20, lootTableId = "loot_expansion", dc_plotContains = "", debrisPrefab = "expansion_trees",
					aSymPartRareAmount = 1, aSymPartUncommonAmount = 2, aSymPartCommonAmount = 3
				};
			}
			// The sale window is 1894060800 - 1893456000 = 604800 seconds, seven days; QuestTests
			// sets the server clock one hour past its start.
			datas["LandExpansionSaleStart"] = new ProtoSetting { stringValue = "1893456000" };
			datas["LandExpansionSaleEnd"] = new ProtoSetting { stringValue = "1894060800" };
			datas["LandExpansionSaleDiscount"] = new ProtoSetting { stringValue = "50" };
			datas["LandExpansionSaleTypes"] = new ProtoSetting { stringValue = "Neighbour" };
			datas["Land_Expansion_Sale_Loot"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "cash", amount = 10 } } };
			datas["Net_Common_01"] = new ProtoInventoryItem { icon = "icon_net_common" };
			datas["Net_Uncommon_01"] = new ProtoInventoryItem { icon = "icon_net_uncommon" };
			datas["Net_Rare_01"] = new ProtoInventoryItem { icon = "icon_net_rare" };
			datas["loot_treasure"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "coins", amount = 15 } } };
			// Each net bought from the treasure card is a search tool, taking 60, 120 or 300
			// seconds; all three roll loot_treasure, which gives 15 coins.
			datas["TreasureHunt"] = new ProtoTreasureHunt
			{
				searchTools = new[]
				{
					new ProtoTreasureHuntTool { tool = "Net_Common_01", searchTime = 60, lootTableId = "loot_treasure" },
					new ProtoTreasureHuntTool { tool = "Net_Uncommon_01", searchTime = 120, lootTableId = "loot_treasure" },
					new ProtoTreasureHuntTool { tool = "Net_Rare_01", searchTime = 300, lootTableId = "loot_treasure" }
				}
			};
			// The lighthouse merchant's open expression is always true and it has maxOffers 2. Its
			// egg source's points of 3 match the three eggs at which MerchantAndTreasureTests sees
			// the badge.
			datas["Lighthouse_01"] = new ProtoMerchant
			{
				icon = "icon_lighthouse", maxOffers = 2, openExpression = new ProtoExpression("true"),
				sources = new[] { new ProtoMerchantSource { merchantId = "Lighthouse_01", itemId = "egg", points = 3 }, new ProtoMerchantSource { merchantId = "Lighthouse_01", itemId = "wheat", points = 40 } }
			};
			datas["critter_bunny"] = new ProtoCritter { icon = "icon_bunny", rarity = ProtoCritter.RARITY.COMMON, habitatId = "habitat_meadow" };
			datas["critter_fox"] = new ProtoCritter { icon = "icon_fox", rarity = ProtoCritter.RARITY.UNCOMMON, habitatId = "habitat_meadow" };
			datas["critter_owl"] = new ProtoCritter { icon = "icon_owl", rarity = ProtoCritter.RARITY.RARE, habitatLevelRequired = 2, habitatId = "habitat_meadow" };
			// The habitat has two levels, the second at 4 xp, which is the level the owl's
			// habitatLevelRequired of 2 points to. Critter weights are expressions: 3 for the
			// bunny, 1 for the fox and 4 for the owl. uiCritters lists the bunny and the word
			// random.
			datas["habitat_meadow"] = new ProtoCritterHabitat
			{
				rollCycle = 4,
				levels = new[] { new ProtoCritterHabitatLevel { xp = 0 }, new ProtoCritterHabitatLevel { xp = 4, rewardIcon = "icon_owl" } },
				feed = new ProtoCritterHabitatFeed
				{
					waitTime = 3600,
					uiCritters = new[] { "critter_bunny", "random" },
					critterWeightExpressions = new Dictionary<string, ProtoExpression>
					{
						{ "critter_bunny", new ProtoExpression("3") }, { "critter_fox", new ProtoExpression("1") }, { "critter_owl", new ProtoExpression("4") }
					}
				}
			};
			datas["tt_upgradepack_np"] = new ProtoExperiment { defaultValue = 0, fetchFromServer = true };
			datas["beach_club"] = new ProtoBuilding { prefab = "Buildings/BeachClub" };
			datas["tt_dlb_master"] = new ProtoExperiment { defaultValue = 1 };
			datas["DailyLoginReward_Multiplier"] = new ProtoSetting { stringValue = "1,2" };
			datas["DailyLoginBonus_UnlockDay"] = new ProtoSetting { stringValue = "3" };
			// Always gives 2 eggs and 1 wheat, plus 2 cash at a 0.5 drop rate; day 2 of the daily
			// series pays this raffle.
			datas["dlb_raffle"] = new ProtoLootTable
			{
				fixedDrops = new[] { new ProtoFixedLootInfo { item = "egg", amount = 2 }, new ProtoFixedLootInfo { item = "wheat", amount = 1 } },
				randomDrops = new[] { new ProtoRandomLootInfo { item = "cash", amount = 2, dropRate = 0.5f } }
			};
			datas["dlb_final"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "cash", amount = 10 } } };
			// A series' days point back to it through seriesId. A day's rewardId names either an
			// item (wheat, coins, cash) or a loot table (dlb_raffle), with baseRewardCount as the
			// amount.
			datas["dlb_series_1"] = new ProtoDailyLoginSeriesReward_Series
			{
				rewardId = "dlb_final", titleKey = "DailyLoginBonus_Title", rewardPossibleDescriptionKey = "DailyLoginBonus_RewardPossible", rewardImpossibleDescriptionKey = "DailyLoginBonus_RewardImpossible",
				rewardImpossibleLastDateDescriptionKey = "DailyLoginBonus_RewardImpossible", cleanupTitleKey = "DailyLoginBonus_Title", cleanupBonusDescriptionKey = "DailyLoginBonus_RewardPossible",
				cleanupNoBonusDescriptionKey = "DailyLoginBonus_RewardImpossible", requirementsExpression = new ProtoExpression("true")
			};
			datas["dlb_series_1_day_1"] = new ProtoDailyLoginSeriesReward_Date { day = 1, seriesId = "dlb_series_1", rewardId = "wheat", baseRewardCount = 5 };
			datas["dlb_series_1_day_2"] = new ProtoDailyLoginSeriesReward_Date { day = 2, seriesId = "dlb_series_1", rewardId = "dlb_raffle", baseRewardCount = 1 };
			datas["dlb_series_1_day_3"] = new ProtoDailyLoginSeriesReward_Date { day = 3, seriesId = "dlb_series_1", rewardId = "coins", baseRewardCount = 20 };
			datas["dlb_series_1_day_4"] = new ProtoDailyLoginSeriesReward_Date { day = 4, seriesId = "dlb_series_1", rewardId = "cash", baseRewardCount = 1 };
			datas["tt_birthday_frenzy_2018_onoff"] = new ProtoExperiment { defaultValue = 1, fetchFromServer = true };
			datas["tt_rux_daily_drip"] = new ProtoExperiment { defaultValue = 1, fetchFromServer = true };
			// LoginSeriesTests moves the clock 8 days before its second boot to get the
			// returning-player button; its click ends on the motd_rux card defined just below.
			datas["RUX_LapsedDays"] = new ProtoSetting { stringValue = "7" };
			datas["RUX_DailyDripDays"] = new ProtoSetting { stringValue = "3" };
			datas["motd_rux"] = new ProtoMotd { cardType = MotdCardType.GenericIntro, levelRequirement = 1 };
			// Reuses the daily series' text keys and adds questRewardItem cash with rewardAmount
			// 5; its day 1 gives 50 coins.
			datas["ls_birthday"] = new ProtoLoginSeriesReward_Series
			{
				rewardId = "dlb_final", titleKey = "DailyLoginBonus_Title", rewardPossibleDescriptionKey = "DailyLoginBonus_RewardPossible", rewardImpossibleDescriptionKey = "DailyLoginBonus_RewardImpossible",
				rewardImpossibleLastDateDescriptionKey = "DailyLoginBonus_RewardImpossible", cleanupTitleKey = "DailyLoginBonus_Title", cleanupBonusDescriptionKey = "DailyLoginBonus_RewardPossible",
				cleanupNoBonusDescriptionKey = "DailyLoginBonus_RewardImpossible", requirementsExpression = new ProtoExpression("true"), questRewardItem = "cash", rewardAmount = 5
			};
			datas["ls_birthday_day_1"] = new ProtoLoginSeriesReward_Date { day = 1, seriesId = "ls_birthday", rewardId = "coins", baseRewardCount = 50 };
			datas["tt_w2e_master"] = new ProtoExperiment { defaultValue = 1, fetchFromServer = true };
			datas["W2EGBViews"] = new ProtoSetting { stringValue = "3" };
			datas["W2EQViews"] = new ProtoSetting { stringValue = "2" };
			datas["W2EDLBViews"] = new ProtoSetting { stringValue = "1" };
			datas["W2EGameDeck"] = new ProtoSetting { stringValue = "w2e_deck" };
			datas["w2e_coins"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "coins", amount = 30 } } };
			datas["w2e_cash"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "cash", amount = 2 } } };
			// Weights of 2 and 1 give w2e_coins two thirds of the total weight and w2e_cash one
			// third.
			datas["ads_reward_wheel_list"] = new ProtoWeightedListOfProtoIds
			{
				weightedList = new List<ProtoWeightedListOfProtoIds.Entry> { new ProtoWeightedListOfProtoIds.Entry { protoId = "w2e_coins", weight = 2 }, new ProtoWeightedListOfProtoIds.Entry { protoId = "w2e_cash", weight = 1 } }
			};
			datas["harvest_deco"] = new ProtoMill { groupName = "harvest_deco", prefab = "Buildings/HarvestDeco", startHarvestable = true, recipeList = new[] { new ProtoMillRecipe { waitTime = 60 } } };
			datas["event019_harvest_deco"] = new ProtoDeckOfCards { cards = new[] { new ProtoRandomCard { item = "coins", amount = 5, chance = 1f }, new ProtoRandomCard { item = "cash", amount = 1, chance = 1f } } };
			// Enumerable.Range(1, 12) makes the twelve cards slot1 to slot12, each with chance 1
			// except slot12 at 0.5; the W2EGameDeck setting names this deck.
			datas["w2e_deck"] = new ProtoDeckOfCards { cards = Enumerable.Range(1, 12).Select(i => new ProtoRandomCard { item = "slot" + i, chance = i == 12 ? 0.5f : 1f }).ToArray() };
			datas["tt_waterfall"] = new ProtoExperiment { defaultValue = 1, fetchFromServer = true };
			datas["Waterfall_Boost"] = new ProtoBoost
			{
				duration = 86400,
				icon = "icon_boost_waterfall",
				mods = new ProtoBoostModifier[] { new BoostModDoobers { sourceIds = new[] { "loot_harvest" }, itemId = "wheat", operation = BoostModDoobers.OPERATION.MULTIPLY, multiplier = 2 } }
			};
			// The waterfall's one LTA has three milestones of 3, 3 and 4 days, 10 days in all,
			// inside a window of 3650 days. It uses Waterfall_Boost and rewards the farm_path
			// decoration. Its one mini-game template rolls the silver and gold tables defined
			// right after this entry.
			datas["waterfall_01"] = new ProtoWaterfall
			{
				settings = new Dictionary<string, ProtoWaterfallSetting>
				{
					{ "UnlockLevel", new ProtoWaterfallSetting { settingId = "UnlockLevel", stringValue = new ProtoExpression("1") } },
					{ "MilestoneMaxCap", new ProtoWaterfallSetting { settingId = "MilestoneMaxCap", stringValue = new ProtoExpression("50000") } }
				},
				ltaData = new Dictionary<string, ProtoWaterfallLTA>
				{
					{
						"lta_lighthouse", new ProtoWaterfallLTA
						{
							id = "lta_lighthouse", waterfallId = "waterfall_01", name = "Lighthouse", boostId = "Waterfall_Boost", boostActiveDurationSec = 86400, rewardDeco = "farm_path",
							startTimestamp = new ProtoExpression("1767225600"), endTimestamp = new ProtoExpression("1767225600 + 3650 * 86400"),
							milestoneData = new[]
							{
								new ProtoWaterfallLTAMilestone { LTAId = "lta_lighthouse", durationSec = 3 * 86400, basicBoostActiveDurationSec = 3600, premiumBoostActiveDurationSec = 7200 },
								new ProtoWaterfallLTAMilestone { LTAId = "lta_lighthouse", durationSec = 3 * 86400, basicBoostActiveDurationSec = 3600, premiumBoostActiveDurationSec = 7200 },
								new ProtoWaterfallLTAMilestone { LTAId = "lta_lighthouse", durationSec = 4 * 86400, basicBoostActiveDurationSec = 3600, premiumBoostActiveDurationSec = 7200 }
							}
						}
					}
				},
				miniGameData = new Dictionary<string, ProtoWaterfallMiniGame>
				{
					{
						"bubble_shooter", new ProtoWaterfallMiniGame
						{
							waterfallId = "waterfall_01", name = "bubble_shooter", durationSec = 60, lvlUnlock = 1,
							minigameTemplates = new[] { new ProtoWaterfallMiniGameTemplate { templateid = "bubble_easy", minigameid = "bubble_shooter", silverLootTableId = "waterfall_silver_loot", goldLootTableId = "waterfall_gold_loot", chooseWeight = 1, difficulty = "easy", ltaAmountExpression = new ProtoExpression("5") } }
						}
					}
				},
				dailyQuestData = new[] { new ProtoWaterfallDailyQuest { questId = "waterfall_daily_wheat", itemId = "wheat", amountExpression = new ProtoExpression("10"), lootTableId = "rock_loot", chooseWeight = 1 } },
				tuning = new Dictionary<string, ProtoWaterfallTuning>
				{
					{ "Waterfall_01_FinalLTA", new ProtoWaterfallTuning { tuningId = "Waterfall_01_FinalLTA", expressionValue = new ProtoExpression("100") } },
					{ "Waterfall_01_Upkeep", new ProtoWaterfallTuning { tuningId = "Waterfall_01_Upkeep", expressionValue = new ProtoExpression("50") } }
				}
			};
			datas["Dummy_WaterfallV1_Fruits"] = new ProtoInventoryItem { icon = "icon_waterfall_fruits" };
			datas["waterfall_silver_loot"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "wheat", amount = 3 } } };
			datas["waterfall_gold_loot"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "coins", amount = 20 } } };
			datas["CTM_Moves"] = new ProtoSetting { stringValue = "3" };
			datas["CTM_MonkeyLoot"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "coins", amount = 10 } } };
			datas["CTM_CrateLoot"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "wheat", amount = 2 } } };
			// Two rounds of 86400 seconds each, each with 3600 seconds of cool-off; the second
			// round is marked final.
			datas["ctm_event"] = new ProtoCtmEvent
			{
				OrderboardId = "ctm_orderboard", EventId = "ctm_event",
				Rounds = new[] { new ProtoCtmRoundData { RoundId = 1, RoundDuration = 86400, CooloffDuration = 3600 }, new ProtoCtmRoundData { RoundId = 2, RoundDuration = 86400, CooloffDuration = 3600, IsFinalRound = true } }
			};
			// The helpers run after the inline entries because they cast entries made above, such
			// as UIManagerData, event_harvest_festival, weekly_challenge, c4_bingo and lb_event; a
			// missing key would throw KeyNotFoundException. SocialAndStore, ClubsAndCruise and
			// CruiseShip all write into UIManagerData's map.
			FarmBoard(datas);
			FarmSaveAndStorage(datas);
			SocialAndStore(datas);
			TimedEvents(datas);
			EventScreens(datas);
			ClubsAndCruise(datas);
			CruiseShip(datas);
			MiniGames(datas);
			return new ProtoDatabase { datas = datas };
		}

		/// <summary>The HUD's and the farm board's data.</summary>
		static void FarmBoard(Dictionary<string, ProtoData> datas)
		{
			// Defines ids that the StartingFarm setting places on the board.
			datas["cruise_dock"] = new ProtoBuilding { prefab = "CruiseShip/Dock_Tropic" };
			datas["cruise_ship"] = new ProtoBuilding { prefab = "CruiseShip/Ship_Tropic" };
			datas["waterfall_board"] = new ProtoBuilding { prefab = "Buildings/Waterfall" };
			datas["daily_login_bonus_prop"] = new ProtoBuilding { prefab = "Props/DailyLoginBonus" };
			datas["watch_to_earn_prop"] = new ProtoBuilding { prefab = "Props/WatchToEarn" };
			datas["visitor_node"] = new ProtoBuilding { prefab = "CruiseShip/VisitorSpawnNode" };
			// water_pump gets an empty recipe array rather than null.
			datas["water_pump"] = new ProtoMill { groupName = "water_pump", prefab = "Buildings/WaterPump", recipeList = new ProtoMillRecipe[0] };
		}

		/// <summary>The farm's save, its storages' and the wanted items' tooltips' data.</summary>
		static void FarmSaveAndStorage(Dictionary<string, ProtoData> datas)
		{
			datas["tt_easy_navigation_onoff"] = new ProtoExperiment { defaultValue = 1 };
			// The silo's second level costs 100 coins and holds 50, the same as the barn's.
			datas["storage_silo_2"] = new ProtoStorageLevel { type = FarmStorageType.Silo, level = 2, totalItems = 50, upgradeCosts = new[] { new KeyValuePair<string, int>("coins", 100) } };
		}

		/// <summary>The social side's, the store's and the boosts' data.</summary>
		static void SocialAndStore(Dictionary<string, ProtoData> datas)
		{
			// These names are set through the indexer, so a name already in the map is replaced
			// rather than rejected.
			Dictionary<string, string> dialogs = ((ProtoUIManagerData)datas["UIManagerData"]).prefabNameFromComponentType;
			dialogs["FriendsConnectDialog"] = "UI-Prefabs/FriendsConnect";
			dialogs["SocialBoostBuyViewModel"] = "UI-Prefabs/SocialBoostBuy";
			dialogs["SocialBoostBuyConfirmViewModel"] = "UI-Prefabs/SocialBoostBuyConfirm";
			datas["motd_avatar"] = new ProtoMotd { cardType = MotdCardType.GenericIntro, prefab = "UI-Prefabs/AvatarMOTD", levelRequirement = 1 };
		}

		/// <summary>The timed events' and the leaderboards' data.</summary>
		static void TimedEvents(Dictionary<string, ProtoData> datas)
		{
			// The festival's intro card needs level 2, the same as the festival's own levelUnlock.
			datas["motd_harvest_festival_intro"] = new ProtoMotd { prefab = "UI-Prefabs-F2M/Crafting_IntroMOTD", cardDataProtoId = "event_harvest_festival", levelRequirement = 2 };
			datas["festival_bonus_1"] = new ProtoQuest
			{
				questLine = "festival_bonus",
				autoComplete = true,
				tasks = new[] { new ProtoQuestTask("festival_bonus_1_task", "festival_bonus_1") { type = QuestTaskType.ResourceChanged, param = "wheat", amount = 3 } }
			};
			// The cast reads the object Source already put under this key, so the changes below
			// land in the entry the returned database holds.
			ProtoEventV2 festival = (ProtoEventV2)datas["event_harvest_festival"];
			// The bonus quest festival_bonus_1 is a ResourceChanged task for 3 wheat and pays from
			// loot_harvest.
			festival.bonusQuests = new[] { new ProtoEventV2BonusQuest { questId = "festival_bonus_1", lootTableId = "loot_harvest" } };
			festival.BonusRewardDialog = "UI-Prefabs-F2M/Crafting_BonusReward";
			datas["wc_harvest"] = new ProtoQuest
			{
				questLine = "weekly_challenge",
				autoComplete = true,
				tasks = new[] { new ProtoQuestTask("wc_harvest_task", "wc_harvest") { type = QuestTaskType.ResourceChanged, param = "wheat", amount = 3 } }
			};
			// The weekly challenge's bonus quest wc_harvest pays 100 wc_points and gets the
			// SingleRepeatableQuest type, stored as its int value.
			datas["wc_harvest_reward"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "wc_points", amount = 100 } } };
			((ProtoEventV2)datas["weekly_challenge"]).bonusQuests = new[] { new ProtoEventV2BonusQuest { questId = "wc_harvest", lootTableId = "wc_harvest_reward", questType = (int)BonusQuestType.SingleRepeatableQuest } };
		}

		/// <summary>The timed events' screens: their main screens' tabs and the event board's.</summary>
		static void EventScreens(Dictionary<string, ProtoData> datas)
		{
			((ProtoEventV2)datas["c4_bingo"]).gemTabs = new[] { new ProtoEventV2GemTab { name = "Bingo_Tab_Board", icon = "icon_bingo_board", prefab = "UI-Prefabs-F2M/Bingo_OrderBoard" } };
			((ProtoEventV2)datas["lb_event"]).gemTabs = new[]
			{
				new ProtoEventV2GemTab { name = "Leaderboard_Tab_Leaderboard", icon = "icon_tab_leaderboard", prefab = "UI-Prefabs-F2M/Leaderboard_LeaderboardTab" },
				new ProtoEventV2GemTab { name = "Leaderboard_Tab_Info", icon = "icon_tab_info", prefab = "UI-Prefabs-F2M/Leaderboard_InfoTab" },
				new ProtoEventV2GemTab { name = "Leaderboard_Tab_Orders", icon = "icon_tab_orders", prefab = "UI-Prefabs-F2M/Leaderboard_OrderTab" }
			};
			// The tabs here go onto event objects that already hold all their other fields.
			ProtoEventV2 weekly = (ProtoEventV2)datas["weekly_challenge"];
			weekly.GemDialog = "UI-Prefabs-F2M/WeeklyChallenge_Main";
			weekly.gemTabs = new[]
			{
				new ProtoEventV2GemTab { name = "WeeklyChallenge_Tab_LastWeek", icon = "icon_tab_lastweek", prefab = "UI-Prefabs-F2M/WeeklyChallenge_LastWeekResult" },
				new ProtoEventV2GemTab { name = "WeeklyChallenge_Tab_Buffs", icon = "icon_tab_buffs", prefab = "UI-Prefabs-F2M/WeeklyChallenge_Buffs" }
			};
			ProtoEventV2 coop = (ProtoEventV2)datas["coop_barn_raising"];
			coop.GemDialog = "UI-Prefabs-F2M/Coop_Main";
			coop.gemTabs = new[] { new ProtoEventV2GemTab { name = "Coop_Tab_OrderBoard", icon = "icon_tab_orderboard", prefab = "UI-Prefabs-F2M/Coop_OrderBoardBuilding" } };
		}

		/// <summary>The clubs' and the cruise ship's data.</summary>
		static void ClubsAndCruise(Dictionary<string, ProtoData> datas)
		{
			var dialogs = ((ProtoUIManagerData)datas["UIManagerData"]).prefabNameFromComponentType;
			// Add throws ArgumentException for a name that is already mapped, so each of these
			// names must be new to UIManagerData.
			dialogs.Add("BeachClubSearchFiltersDialog", "UI-Prefabs/BeachClubSearchFiltersDialog");
			dialogs.Add("BeachClubSelectFlagDialog", "UI-Prefabs/BeachClubSelectFlagDialog");
			dialogs.Add("CommunityDialog", "UI-Prefabs/CommunityDialog");
			dialogs.Add("BeachClubChatInputDialogUnity", "UI-Prefabs/BeachClubChatInputDialog");
			dialogs.Add("HelpingHandDialog", "UI-Prefabs/HelpingHandDialog");
			datas["motd_recommended_coops_gem"] = new ProtoMotd { cardType = MotdCardType.JoinCoop, prefab = "UI-Prefabs/MOTDCard-RecommendedCoOpsGem", levelRequirement = 2 };
		}

		/// <summary>The cruise's reward dialogs, its visitors' orders, its personal goal's reward and its settings.</summary>
		static void CruiseShip(Dictionary<string, ProtoData> datas)
		{
			var dialogs = ((ProtoUIManagerData)datas["UIManagerData"]).prefabNameFromComponentType;
			dialogs.Add("CruiseShipRewardsPhase3ViewModel", "UI-Prefabs-F2M/CruiseShip/CruiseShip_RewardsPhase3");
			dialogs.Add("CruiseShipRewardsPhase4ViewModel", "UI-Prefabs-F2M/CruiseShip/CruiseShip_RewardsPhase4");
			dialogs.Add("CruiseShipExcursionRewardViewModel", "UI-Prefabs-F2M/CruiseShip/CruiseShip_ExcursionReward");
			// Names the orderboard entry the cruise uses, cruise_orders, which is added just
			// below.
			datas["CruiseShipOrderboard"] = new ProtoSetting { stringValue = "cruise_orders" };
			// Three scripted orders for the surfer visitor, each paying 50 happiness as well as
			// coins and xp: 2 wheat for 20 coins, 2 eggs for 30, and 3 wheat for 25.
			datas["cruise_orders"] = new ProtoOrderboard
			{
				scriptedOrderSequences = new[]
				{
					new ProtoScriptedOrder { recipientId = "CruiseShip_Visitor_Surfer", tasks = "wheat:2", rewards = "coins:20,xp:12,happiness:50" },
					new ProtoScriptedOrder { recipientId = "CruiseShip_Visitor_Surfer", tasks = "egg:2", rewards = "coins:30,xp:15,happiness:50" },
					new ProtoScriptedOrder { recipientId = "CruiseShip_Visitor_Surfer", tasks = "wheat:3", rewards = "coins:25,xp:14,happiness:50" }
				}
			};
			datas["CruiseShip_Excursion_Reward"] = new ProtoLootTable { fixedDrops = new[] { new ProtoFixedLootInfo { item = "coins", amount = 50 }, new ProtoFixedLootInfo { item = "cash", amount = 2 } } };
			datas["CruiseShipOrderFetchTime"] = new ProtoSetting { stringValue = "300" };
			datas["ForceCruiseDLC"] = new ProtoSetting { stringValue = "1" };
		}

		/// <summary>The mini-games', the terms' and the social centre's data.</summary>
		static void MiniGames(Dictionary<string, ProtoData> datas)
		{
			// A separate ProtoUIManagerData entry of its own, so its names can't collide with the
			// Add calls on UIManagerData's map.
			datas["UIManagerData_MiniGames"] = new ProtoUIManagerData
			{
				prefabNameFromComponentType = new Dictionary<string, string>
				{
					{ "CatchTheMonkeyRoundIntroViewModel", "UI-Prefabs-F2M/CatchTheMonkey/CTMRoundIntro" },
					{ "TOSFirstTimeDialog", "UI-Prefabs/TOSFirstTimeDialog" },
					{ "WaterfallMilestoneClaimViewModel", "UI-Prefabs/Waterfall_MilestoneClaim" },
					{ "WaterfallMinigame1ConversionViewModel", "UI-Prefabs/Waterfall_Minigame1Conversion" },
					{ "SocialCenterDialog", "UI-Prefabs/SocialCenter" }
				}
			};
		}

		/// <summary>A pack of the escalating starter offer, at full price.</summary>
		static ProtoInAppPurchase StarterPack(string itemCode, int coins, int cash)
		{
			// All packs share the dynamicGroup starter, are tracked as starter packs, and list
			// coins before cash in currencyAmounts.
			return new ProtoInAppPurchase
			{
				itemCode = itemCode,
				cardType = IAPCardType.StarterPack,
				showToUser = true,
				trackAsStarterPack = true,
				dynamicGroup = "starter",
				dynamicPricing = 1,
				dynamicDiscount = 100,
				currencyAmounts = new[] { new KeyValuePair<string, int>("coins", coins), new KeyValuePair<string, int>("cash", cash) }
			};
		}

		/// <summary>
		/// Serializes the whole database into a MemoryStream and returns a copy of its bytes, in
		/// the form the shipped ProtoDatabase.bytes file holds.
		/// </summary>
		public static byte[] Write(ProtoDatabase database)
		{
			using (var stream = new MemoryStream())
			{
				new SVProtoSerializer2().Serialize(stream, database);
				return stream.ToArray();
			}
		}

		public static string RepositoryFile(string path)
		{
			var dir = new DirectoryInfo(System.AppContext.BaseDirectory);
			// Walks up from the test binaries' directory until it finds one holding Game.sln, then
			// joins path to it. If no ancestor holds the file, Parent at the root gives null and
			// the next loop check throws.
			while (!File.Exists(Path.Combine(dir.FullName, "Game.sln")))
			{
				dir = dir.Parent;
			}
			return Path.Combine(dir.FullName, path);
		}
	}
}
