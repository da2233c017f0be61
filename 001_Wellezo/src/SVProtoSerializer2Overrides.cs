/*
 * Applies one override value to an event configuration object, addressed by a path of numeric
 * field keys. Each OverrideValue extension takes the head key from SplitField, then either
 * converts val and writes it into the matching field, or passes the rest of the path to the
 * OverrideValue of a nested object. For a repeated field, a second key is read first and used as
 * the element index. Calls go one level deeper per key until a scalar is written, and each level
 * returns a short label naming what was set, or null when its key matches no case. The methods
 * keep no state of their own and change only the object passed in.
 */
using System;
using System.Globalization;
using ExitGames.Client.Proto2;

public static partial class SVProtoSerializer2Overrides
{
	// ProtoCoopEventV2 overrides
	public static string OverrideValue(this ProtoCoopEventV2 pd, string field, object val)
	{
		// The first SplitField call yields the numeric key for one field of pd and leaves the rest
		// of the path in pathField. Keys 2 to 12 and 100 to 104 follow the same layout as the
		// other event overloads here, while keys from 1000 up belong to this type only. returnText
		// stays null unless a case matches, so a null result tells the caller the key was not
		// recognised.
		string returnText = null;
		string pathField;
		// A key with no case, such as 1 or 13, leaves the switch without touching pd, and the
		// method returns null. Scalar cases ignore anything still left in pathField.
		switch (SplitField(field, out pathField))
		{
			case 2:
				// This is an unboxing cast, not a conversion. val must hold a boxed
				// ProtoEventV2State or a boxed value of the enum's underlying type. A string or a
				// different boxed type throws InvalidCastException before pd is changed.
				pd.state = (ProtoEventV2State)val;
				returnText = "state";
				break;

			case 3:
				// The nested object's OverrideValue receives only the rest of the path, and its
				// label is appended after the prefix. If that call returns null for an unknown
				// key, the result is just "startTimestamp:", because concatenating null adds
				// nothing.
				returnText = "startTimestamp:" + pd.startTimestamp.OverrideValue(pathField, val);
				break;

			case 4:
				returnText = "endTimestamp:" + pd.endTimestamp.OverrideValue(pathField, val);
				break;

			case 5:
				returnText = "requirements:" + pd.requirements.OverrideValue(pathField, val);
				break;

			case 6:
				// Convert.ToInt32 with the invariant format parses the string "42" as 42 whatever
				// the thread culture. A double 2.5 rounds to even and gives 2, and a null val
				// gives 0. A non-numeric string throws FormatException, and a value beyond the
				// Int32 range throws OverflowException.
				pd.levelUnlock = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "levelUnlock";
				break;

			case 7:	// _repeated_
				{
					// For a repeated field, the remainder holds an element index followed by that
					// element's own path, so a second SplitField call reads the index and leaves
					// the rest in pathField. Example: a path giving keys 7, 2 and then 3 updates
					// key 3 inside gemTabs[2]. Reusing pathField as both input and out target
					// works because the input value is copied in before the out assignment.
					int keyIndex = SplitField(pathField, out pathField);
					// An index outside the collection makes the indexer throw before anything is
					// written. The element's own label is not kept, so the result names only the
					// collection and its key.
					pd.gemTabs[keyIndex].OverrideValue(pathField, val);
					returnText = "gemTabs.7";
				}
				break;

			case 8:
				// Convert.ToString with the invariant format writes numbers with a dot separator,
				// so 1.5 becomes "1.5" on any thread culture. A null val becomes an empty string.
				pd.introFTUEQuestId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "introFTUEQuestId";
				break;

			case 9:
				pd.endFTUEQuestId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "endFTUEQuestId";
				break;

			case 10:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					pd.bonusQuests[keyIndex].OverrideValue(pathField, val);
					returnText = "bonusQuests.10";
				}
				break;

			case 11:
				pd.experiment = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "experiment";
				break;

			case 12:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					pd.tempBuildings[keyIndex].OverrideValue(pathField, val);
					returnText = "tempBuildings.12";
				}
				break;

			case 100:
				pd.GemDialog = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "GemDialog";
				break;

			case 101:
				pd.RewardDialog = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "RewardDialog";
				break;

			case 102:
				pd.CleanupDialog = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "CleanupDialog";
				break;

			case 103:
				pd.BonusRewardDialog = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "BonusRewardDialog";
				break;

			case 104:
				pd.BonusQuestProgressPanel = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "BonusQuestProgressPanel";
				break;

			// Keys 1000 to 1005 and 1100 to 1103 are the fields this event type adds beyond the
			// shared layout. The repeated ones, 1000 and 1001, are indexed the same way as
			// gemTabs.
			case 1000:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					pd.challenges[keyIndex].OverrideValue(pathField, val);
					returnText = "challenges.1000";
				}
				break;
			case 1001:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					pd.themes[keyIndex].OverrideValue(pathField, val);
					returnText = "themes.1001";
				}
				break;
			case 1002:
				// megaRewardWinCondition is a single nested object, so no index is read and the
				// remaining path goes straight to it.
				returnText = "megaRewardWinCondition:" + pd.megaRewardWinCondition.OverrideValue(pathField, val);
				break;

			case 1003:
				pd.megaRewardLootTableId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "megaRewardLootTableId";
				break;

			case 1004:
				pd.eventPointItemId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "eventPointItemId";
				break;
			case 1005:
				pd.currentChallengeZRuntime = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "currentChallengeZRuntime";
				break;
			case 1100:
				pd.ChallengeRewardDialog = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "ChallengeRewardDialog";
				break;
			case 1101:
				pd.ChallengeLostDialog = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "ChallengeLostDialog";
				break;

            case 1102:
                pd.BoostDialog = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
                returnText = "BoostDialog";
                break;

			case 1103:
				pd.PrizeBoxDialog = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "PrizeBoxDialog";
				break;

        }
        // Returns one of three things: the name of the scalar field set, a prefixed nested label,
        // a fixed collection label, or null when the head key matched nothing.
        return returnText;
    }


	/// <summary>
	/// Applies the same key dispatch to one challenge entry. duration, startTime and
	/// jackpotMultiplier are nested objects that take the rest of the path, while the other keys
	/// write strings or integers directly. Key 1 has no case and returns null.
	/// </summary>
	public static string OverrideValue(this ProtoCoopChallenge pd, string field, object val)
	{
		string returnText = null;
		string pathField;
		switch (SplitField(field, out pathField))
		{
			case 2:
				pd.challengeId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "challengeId";
				break;
			case 3:
				returnText = "duration:" + pd.duration.OverrideValue(pathField, val);
				break;
			case 4:
				pd.rewardsLootTableId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "rewardsLootTableId";
				break;
			case 5:
				// baseGoal, maxContribution and maxNumOfOrders follow the same Convert.ToInt32
				// rules: the string "250" gives 250, and the double 2.5 gives 2.
				pd.baseGoal = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "baseGoal";
				break;
			case 6:
				pd.maxContribution = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "maxContribution";
				break;
			case 7:
				pd.maxNumOfOrders = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "maxNumOfOrders";
				break;
			case 8:
				returnText = "startTime:" + pd.startTime.OverrideValue(pathField, val);
				break;
			case 9:
				pd.guildCurrencyName = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "guildCurrencyName";
				break;
			case 10:
				returnText = "jackpotMultiplier:" + pd.jackpotMultiplier.OverrideValue(pathField, val);
				break;
		}
		return returnText;
	}

	// ProtoCoopChallengeTheme overrides
	public static string OverrideValue(this ProtoCoopChallengeTheme pd, string field, object val)
	{
		// Only keys 2, 3 and 4 are handled, and each writes a string. No case here reads further
		// path, so anything left in pathField is ignored.
		string returnText = null;
		string pathField;
		switch (SplitField(field, out pathField))
		{
			case 2:
				pd.themeId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "themeId";
				break;
			case 3:
				pd.merchantName = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "merchantName";
				break;
			case 4:
				pd.themeIcon = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "themeIcon";
				break;
		}
		return returnText;
	}

	// ProtoCraftingEventV2 overrides
	public static string OverrideValue(this ProtoCraftingEventV2 pd, string field, object val)
	{
		// Shares keys 2 to 12 and 100 to 104 with the co-op event overload, so those keys address
		// the same field names here. From 1000 on, the keys map to this type's phases and
		// last-chance settings instead.
		string returnText = null;
		string pathField;
		switch (SplitField(field, out pathField))
		{
			case 2:
				pd.state = (ProtoEventV2State)val;
				returnText = "state";
				break;

			case 3:
				returnText = "startTimestamp:" + pd.startTimestamp.OverrideValue(pathField, val);
				break;

			case 4:
				returnText = "endTimestamp:" + pd.endTimestamp.OverrideValue(pathField, val);
				break;

			case 5:
				returnText = "requirements:" + pd.requirements.OverrideValue(pathField, val);
				break;

			case 6:
				pd.levelUnlock = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "levelUnlock";
				break;

			case 7:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					pd.gemTabs[keyIndex].OverrideValue(pathField, val);
					returnText = "gemTabs.7";
				}
				break;

			case 8:
				pd.introFTUEQuestId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "introFTUEQuestId";
				break;

			case 9:
				pd.endFTUEQuestId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "endFTUEQuestId";
				break;

			case 10:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					pd.bonusQuests[keyIndex].OverrideValue(pathField, val);
					returnText = "bonusQuests.10";
				}
				break;

			case 11:
				pd.experiment = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "experiment";
				break;

			case 12:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					pd.tempBuildings[keyIndex].OverrideValue(pathField, val);
					returnText = "tempBuildings.12";
				}
				break;

			case 100:
				pd.GemDialog = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "GemDialog";
				break;

			case 101:
				pd.RewardDialog = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "RewardDialog";
				break;

			case 102:
				pd.CleanupDialog = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "CleanupDialog";
				break;

			case 103:
				pd.BonusRewardDialog = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "BonusRewardDialog";
				break;

			case 104:
				pd.BonusQuestProgressPanel = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "BonusQuestProgressPanel";
				break;

			case 1000:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					pd.phases[keyIndex].OverrideValue(pathField, val);
					returnText = "phases.1000";
				}
				break;

			case 1001:
				// lastChanceTimeSeconds and lastChanceBuyPrice go through Convert.ToInt32, so a
				// string such as "3600" is parsed and a fractional number is rounded to even.
				pd.lastChanceTimeSeconds = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "lastChanceTimeSeconds";
				break;

			case 1002:
				pd.lastChanceBuyPrice = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "lastChanceBuyPrice";
				break;

			case 1003:
				pd.lastChanceBuyCurrency = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "lastChanceBuyCurrency";
				break;
		}
		return returnText;
	}

	// ProtoCraftingEventV2Phase overrides
	public static string OverrideValue(this ProtoCraftingEventV2Phase pd, string field, object val)
	{
		// Handles one phase entry. Key 5 has no case, so a path that reaches it returns null and
		// changes nothing.
		string returnText = null;
		string pathField;
		switch (SplitField(field, out pathField))
		{
			case 2:
				pd.phaseId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "phaseId";
				break;

			case 3:
				pd.rewardsLootTableId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "rewardsLootTableId";
				break;

			case 4:
				pd.phaseQuestId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "phaseQuestId";
				break;

			case 6:
				{
					int keyIndex = SplitField(pathField, out pathField);
					// Unlike the other string fields, this element is set with a direct cast
					// rather than Convert.ToString. val must already be a string or null, and a
					// boxed number throws InvalidCastException. Any path after the index is
					// ignored.
					pd.subPhaseQuestIds[keyIndex] = (string)val;
					returnText = "subPhaseQuestIds.6";
				}
				break;

			case 7:
				// Convert.ToSingle with the invariant format parses "0.25" as 0.25 even where the
				// thread culture uses a comma separator, and it narrows a double to float
				// precision.
				pd.buyThroughDiscount = Convert.ToSingle(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "buyThroughDiscount";
				break;

			case 8:
				pd.adaptiveTuningId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "adaptiveTuningId";
				break;

			case 9:
				// adaptiveTuning and unlockExpression are single nested objects. No index is read,
				// and the rest of the path goes to the object itself with its label prefixed.
				returnText = "adaptiveTuning:" + pd.adaptiveTuning.OverrideValue(pathField, val);
				break;

			case 10:
				returnText = "unlockExpression:" + pd.unlockExpression.OverrideValue(pathField, val);
				break;

			case 11:
				pd.unlockPrice = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "unlockPrice";
				break;
		}
		return returnText;
	}

	/// <summary>
	/// Only key 8 is handled, writing phaseId as a string. Any other key returns null without
	/// changing pd.
	/// </summary>
	public static string OverrideValue(this ProtoCraftingEventV2AdaptiveTuning pd, string field, object val)
	{
		string returnText = null;
		string pathField;
		switch (SplitField(field, out pathField))
		{
			case 8:
				pd.phaseId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "phaseId";
				break;
		}
		return returnText;
	}

	// ProtoConnect4EventV2 overrides
	public static string OverrideValue(this ProtoConnect4EventV2 pd, string field, object val)
	{
		// Keeps the shared layout for keys 2 to 12 and 100 to 104. Keys 1000 to 1012 cover the
		// phases, offer sets, point and prize-box rewards, sub-rewards and dialogs of this event.
		string returnText = null;
		string pathField;
	    switch (SplitField(field, out pathField))
	    {
	        case 2:
	            pd.state = (ProtoEventV2State)val;
	            returnText = "state";
	            break;

	        case 3:
	            returnText = "startTimestamp:" + pd.startTimestamp.OverrideValue(pathField, val);
	            break;

	        case 4:
	            returnText = "endTimestamp:" + pd.endTimestamp.OverrideValue(pathField, val);
	            break;

	        case 5:
	            returnText = "requirements:" + pd.requirements.OverrideValue(pathField, val);
	            break;

	        case 6:
	            pd.levelUnlock = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "levelUnlock";
	            break;

			case 7:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					pd.gemTabs[keyIndex].OverrideValue(pathField, val);
					returnText = "gemTabs.7";
				}
				break;

			case 8:
				pd.introFTUEQuestId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "introFTUEQuestId";
				break;

			case 9:
				pd.endFTUEQuestId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "endFTUEQuestId";
				break;

			case 10:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					pd.bonusQuests[keyIndex].OverrideValue(pathField, val);
					returnText = "bonusQuests.10";
				}
				break;

			case 11:
				pd.experiment = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "experiment";
				break;

			case 12:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					pd.tempBuildings[keyIndex].OverrideValue(pathField, val);
					returnText = "tempBuildings.12";
				}
				break;

			case 100:
				pd.GemDialog = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "GemDialog";
				break;

			case 101:
				pd.RewardDialog = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "RewardDialog";
				break;

			case 102:
				pd.CleanupDialog = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "CleanupDialog";
				break;

			case 103:
				pd.BonusRewardDialog = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "BonusRewardDialog";
				break;

			case 104:
				pd.BonusQuestProgressPanel = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "BonusQuestProgressPanel";
				break;

			case 1000:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					pd.phases[keyIndex].OverrideValue(pathField, val);
					returnText = "phases.1000";
				}
				break;

			case 1001:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					// offerSets elements are replaced with a direct string cast, so val must be a
					// string or null. This key never reaches a nested overload, and any path after
					// the index is ignored.
					pd.offerSets[keyIndex] = (string)val;
					returnText = "offerSets.1001";
				}
				break;

			case 1002:
				pd.eventPointsItem = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "eventPointsItem";
				break;

			case 1003:
				pd.OrderBoardDialog = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "OrderBoardDialog";
				break;

			case 1004:
	            // The three points rewards are separate nested objects, each reached without an
	            // index. The matching prize-box rewards at 1007 to 1009 are plain strings.
	            returnText = "pointsReward1x:" + pd.pointsReward1x.OverrideValue(pathField, val);
	            break;

	        case 1005:
	            returnText = "pointsReward2x:" + pd.pointsReward2x.OverrideValue(pathField, val);
	            break;

	        case 1006:
	            returnText = "pointsReward3x:" + pd.pointsReward3x.OverrideValue(pathField, val);
	            break;

			case 1007:
				pd.prizeBoxReward1x = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "prizeBoxReward1x";
				break;

			case 1008:
				pd.prizeBoxReward2x = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "prizeBoxReward2x";
				break;

			case 1009:
				pd.prizeBoxReward3x = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "prizeBoxReward3x";
				break;

			case 1010:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					pd.subRewards[keyIndex].OverrideValue(pathField, val);
					returnText = "subRewards.1010";
				}
				break;

			case 1011:
				pd.sideQuestLine = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "sideQuestLine";
				break;

			case 1012:
				pd.CleanupDialogWithNoCoin = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "CleanupDialogWithNoCoin";
				break;
		}
		return returnText;
    }

	// ProtoConnect4SubReward overrides
	public static string OverrideValue(this ProtoConnect4SubReward pd, string field, object val)
	{
		// Sets one sub-reward's points id, points amount or prize box id. pointsAmount follows the
		// Convert.ToInt32 rules, and the other two become strings.
		string returnText = null;
		string pathField;
		switch (SplitField(field, out pathField))
		{
			case 2:
				pd.pointsId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "pointsId";
				break;

			case 3:
				pd.pointsAmount = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "pointsAmount";
				break;

			case 4:
				pd.prizeBoxId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "prizeBoxId";
				break;
		}
		return returnText;
	}

	// ProtoConnect4EventV2Phase overrides
	public static string OverrideValue(this ProtoConnect4EventV2Phase pd, string field, object val)
	{
		// Keys 2 to 4 and 6 write strings, while key 5 passes the rest of the path to
		// mileStonePoints and prefixes its label.
		string returnText = null;
		string pathField;
		switch (SplitField(field, out pathField))
		{
			case 2:
				pd.phaseId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "phaseId";
				break;

			case 3:
				pd.rewardsLootTableId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "rewardsLootTableId";
				break;

			case 4:
				pd.phaseQuestId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "phaseQuestId";
				break;

			case 5:
	            returnText = "mileStonePoints:" + pd.mileStonePoints.OverrideValue(pathField, val);
	            break;
			case 6:
				pd.MilestoneImage = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "MilestoneImage";
				break;
		}
		return returnText;
	}

	// ProtoConnect4OfferSet overrides
	public static string OverrideValue(this ProtoConnect4OfferSet pd, string field, object val)
	{
		// minLevel, maxLevel, the fast-finish values, buyThroughPrice, priority and phase are
		// integers. requirements is a nested object, and offers and segments are repeated, each
		// indexed by a second key. Keys 1, 8 and 9 have no case and return null.
		string returnText = null;
		string pathField;
		switch (SplitField(field, out pathField))
	    {
	        case 2:
	            pd.minLevel = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "minLevel";
	            break;

	        case 3:
	            pd.maxLevel = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "maxLevel";
	            break;

	        case 4:
	            returnText = "requirements:" + pd.requirements.OverrideValue(pathField, val);
	            break;

	        case 5:
	            pd.fastFinishTimeSeconds = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "fastFinishTimeSeconds";
	            break;

	        case 6:
	            pd.fastFinishBonus = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "fastFinishBonus";
	            break;

	        case 7:
	            pd.buyThroughPrice = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "buyThroughPrice";
	            break;

			case 10:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					// The index picks one offer and the remainder goes to that offer's
					// OverrideValue. The result is "offers.10" whatever label the offer itself
					// returned.
					pd.offers[keyIndex].OverrideValue(pathField, val);
					returnText = "offers.10";
				}
				break;

			case 11:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					pd.segments[keyIndex].OverrideValue(pathField, val);
					returnText = "segments.11";
				}
				break;

	        case 12:
	            pd.priority = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "priority";
	            break;

	        case 13:
	            pd.phase = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "phase";
	            break;
	    }
	    return returnText;
    }

	// ProtoConnect4Offer overrides
	public static string OverrideValue(this ProtoConnect4Offer pd, string field, object val)
	{
		// Unlike the event types, key 1 is handled here and sets the id.
		string returnText = null;
		string pathField;
		switch (SplitField(field, out pathField))
	    {
	        case 1:
	            pd.id = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "id";
	            break;

	        case 2:
	            pd.category = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "category";
	            break;

	        case 3:
	            // Convert.ToBoolean accepts "true" or "False" in any letter case, and it treats a
	            // number as true unless it is zero. A string such as "1" or "yes" throws
	            // FormatException.
	            pd.isJackpot = Convert.ToBoolean(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "isJackpot";
	            break;

	        case 4:
	            pd.completed = Convert.ToBoolean(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "completed";
	            break;

	        case 5:
	            pd.disabled = Convert.ToBoolean(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "disabled";
	            break;

			case 6:
				// Unboxing cast: val must be a boxed Connect4OfferState or a boxed value of its
				// underlying integral type. A string or a different boxed integer type throws
				// InvalidCastException.
				pd.initialState = (Connect4OfferState)val;
				returnText = "initialState";
				break;
		}
		return returnText;
	}

	// ProtoConnect4CategorySet overrides
	public static string OverrideValue(this ProtoConnect4CategorySet pd, string field, object val)
	{
		// Only the repeated items collection at key 10 can be addressed. The second key selects
		// the item, and the remainder goes to that item's OverrideValue.
		string returnText = null;
		string pathField;
		switch (SplitField(field, out pathField))
		{
			case 10:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					pd.items[keyIndex].OverrideValue(pathField, val);
					returnText = "items.10";
				}
				break;
		}
		return returnText;
	}

	// ProtoConnect4CategoryItem overrides
	public static string OverrideValue(this ProtoConnect4CategoryItem pd, string field, object val)
	{
		// Writes one category item. amountExp at key 4 is the only nested target, and weight and
		// the three unit values are integers.
		string returnText = null;
		string pathField;
		switch (SplitField(field, out pathField))
	    {
	        case 1:
	            pd.id = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "id";
	            break;

	        case 2:
	            pd.item = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "item";
	            break;

	        case 3:
	            pd.weight = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "weight";
	            break;

	        case 4:
	            returnText = "amountExp:" + pd.amountExp.OverrideValue(pathField, val);
	            break;

	        case 5:
	            pd.pointsUnit = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "pointsUnit";
	            break;

	        case 6:
	            pd.coinsUnit = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "coinsUnit";
	            break;

	        case 7:
	            pd.xpUnit = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "xpUnit";
	            break;
	    }
	    return returnText;
    }

	// ProtoConnect4Segments overrides
	public static string OverrideValue(this ProtoConnect4Segments pd, string field, object val)
	{
		// Sets a segment's id or one of its level bounds. minLevel and maxLevel are written
		// independently, one key per call.
		string returnText = null;
		string pathField;
		switch (SplitField(field, out pathField))
	    {
	        case 1:
	            pd.id = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "id";
	            break;

	        case 2:
	            pd.minLevel = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "minLevel";
	            break;

	        case 3:
	            pd.maxLevel = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "maxLevel";
	            break;
	    }
	    return returnText;
    }

	// ProtoLeaderboardEventV2 overrides
	public static string OverrideValue(this ProtoLeaderboardEventV2 pd, string field, object val)
	{
		// Same shared layout for keys 2 to 12 and 100 to 104. From 1000 on, the keys address
		// stages, the points item and four more repeated collections. Key 1001 has no case, so a
		// path using it returns null.
		string returnText = null;
		string pathField;
		switch (SplitField(field, out pathField))
		{
			case 2:
				pd.state = (ProtoEventV2State)val;
				returnText = "state";
				break;

			case 3:
				returnText = "startTimestamp:" + pd.startTimestamp.OverrideValue(pathField, val);
				break;

			case 4:
				returnText = "endTimestamp:" + pd.endTimestamp.OverrideValue(pathField, val);
				break;

			case 5:
				returnText = "requirements:" + pd.requirements.OverrideValue(pathField, val);
				break;

			case 6:
				pd.levelUnlock = Convert.ToInt32(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "levelUnlock";
				break;

			case 7:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					pd.gemTabs[keyIndex].OverrideValue(pathField, val);
					returnText = "gemTabs.7";
				}
				break;

			case 8:
				pd.introFTUEQuestId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "introFTUEQuestId";
				break;

			case 9:
				pd.endFTUEQuestId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "endFTUEQuestId";
				break;

			case 10:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					pd.bonusQuests[keyIndex].OverrideValue(pathField, val);
					returnText = "bonusQuests.10";
				}
				break;

			case 11:
				pd.experiment = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "experiment";
				break;

			case 12:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					pd.tempBuildings[keyIndex].OverrideValue(pathField, val);
					returnText = "tempBuildings.12";
				}
				break;

			case 100:
				pd.GemDialog = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "GemDialog";
				break;

			case 101:
				pd.RewardDialog = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "RewardDialog";
				break;

			case 102:
				pd.CleanupDialog = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "CleanupDialog";
				break;

			case 103:
				pd.BonusRewardDialog = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "BonusRewardDialog";
				break;

			case 104:
				pd.BonusQuestProgressPanel = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "BonusQuestProgressPanel";
				break;

			case 1000:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					pd.leaderboardStages[keyIndex].OverrideValue(pathField, val);
					returnText = "leaderboardStages.1000";
				}
				break;

			case 1002:
				pd.eventPointsItemId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
				returnText = "eventPointsItemId";
				break;

			case 1003:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					// leaderboards, leaderThreshold, leaderRewards and groupBuckets all follow the
					// repeated pattern: the index comes from a second key, the rest of the path
					// goes to the element, and the label names only the collection and its key.
					pd.leaderboards[keyIndex].OverrideValue(pathField, val);
					returnText = "leaderboards.1003";
				}
				break;

			case 1004:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					pd.leaderThreshold[keyIndex].OverrideValue(pathField, val);
					returnText = "leaderThreshold.1004";
				}
				break;

			case 1005:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					pd.leaderRewards[keyIndex].OverrideValue(pathField, val);
					returnText = "leaderRewards.1005";
				}
				break;

			case 1006:	// _repeated_
				{
					int keyIndex = SplitField(pathField, out pathField);
					pd.groupBuckets[keyIndex].OverrideValue(pathField, val);
					returnText = "groupBuckets.1006";
				}
				break;
		}
		return returnText;
	}

	// ProtoLeaderboardStage overrides
	public static string OverrideValue(this ProtoLeaderboardStage pd, string field, object val)
	{
		// Only a stage's leaderboard id and intro FTUE quest id can be set, both as strings. Other
		// keys return null.
		string returnText = null;
		string pathField;
		switch (SplitField(field, out pathField))
	    {
	        case 2:
	            pd.leaderboardId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "leaderboardId";
	            break;

	        case 3:
	            pd.introFTUEQuestId = Convert.ToString(val, CultureInfo.InvariantCulture.NumberFormat);
	            returnText = "introFTUEQuestId";
	            break;
	    }
	    return returnText;
    }
}
