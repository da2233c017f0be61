/*
 * Builds localization keys by appending a fixed suffix to a proto's id (or to its quest or
 * questLine field) and resolves them through ZLoc in the "Item", "Quest" or "Marketing" package.
 * Several getters fall back when a key is missing: short name falls back to full name, a context
 * tooltip to the plain description, and a custom hint key to the default hint. The Key variants
 * build the same strings as their text getters without looking them up.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Legacy.Wellezo.Dravalin.ZLocalization;

public static class ProtoExtensions
{
    public static string GetItemName(this ProtoData protoData)
    {
        // An id such as "sword" gives the key "sword_name".
        string itemName = protoData.id + "_name";
        
        // While debugging, return the raw key when it is missing.
        if (Debugger.IsAttached && !ZLoc.Exists("Item", itemName)) 
            return itemName;

        // The item token is passed as the "itemName" argument of the App package's
        // "ItemNameToFriendlyItemName" template, so the result is that template's output rather
        // than the bare item string.
        ILocalizerToken name = ZLoc.TK("Item", itemName);
        return ZLoc.T2("App", "ItemNameToFriendlyItemName", "itemName", name);
    }
    
    // If item has shortName, use that. If not, call GetItemName for conversion.
    public static string GetItemShortName(this ProtoData protoData)
    {   
        // The short-name key is checked with Exists first. When it is absent, the full-name path
        // runs, including its debugger-only raw-key return.
        if (ZLoc.Exists("Item", protoData.id + "_shortName"))
        {
            ILocalizerToken name = ZLoc.TK("Item", protoData.id + "_shortName");
            return ZLoc.T2("App", "ItemNameToFriendlyItemName", "itemName", name);
        }
        else
        {
            return GetItemName(protoData);
        }
    }

	public static string GetItemDescription(this ProtoData protoData, Dictionary<string, object> replacements = null)
    {
        return ZLoc.T("Item", protoData.id + "_description", replacements);
    }

    public static string GetItemDescriptionKey(this ProtoData protoData)
    {
        return protoData.id + "_description";
    }
    
    public static string GetItemTooltip(this ProtoData protoData, string context = null, Dictionary<string, object> replacements = null)
    {
        if (context != null)
        {
            // For example, id "sword" with context "shop" gives the key "sword_description_shop".
            string contextDescription = protoData.id + "_description_" + context;
            string tooltipStr = ZLoc.T("Item", contextDescription, replacements);
            // A null result, or one starting with "[", counts as a miss, and the code falls
            // through to the plain description.
            if (tooltipStr != null && !tooltipStr.StartsWith("["))
            {
                return tooltipStr;
            }		
        }
        
        // When context is null, this plain description lookup is the only one made.
        return GetItemDescription(protoData, replacements);
    }

    public static string GetHintText(this ProtoData protoData, Dictionary<string, object> replacements = null)
    {
		// This uses the same key as GetItemDescription, so hint text and description resolve to
		// the same string.
		string hintText = ZLoc.T("Item", protoData.id + "_description", replacements);

        return hintText;
    }

	public static string GetHintTextForCustomKey(this ProtoData protoData, string key, Dictionary<string, object> replacements = null)
    {
        // The custom key is used only if it exists in the Item package. Otherwise the default hint
        // under id + "_description" is returned.
        if (ZLoc.Exists("Item", key))
        {
            return ZLoc.T("Item", key, replacements);
        }

		return GetHintText(protoData, replacements);
    }

	/// <summary>
	/// Both the text getters and the key getters use these suffixes, so the keys they produce
	/// always match.
	/// </summary>
	private const string kExpiredSuffix = "_expired_title";
	private const string kExpiredDescriptionSuffix = "_expired_description";

	public static string GetItemExpiredTitle(this ProtoData protoData, Dictionary<string, object> replacements = null)
	{
		return ZLoc.T("Item", protoData.id + kExpiredSuffix, replacements);
	}

	public static string GetItemExpiredDescription(this ProtoData protoData, Dictionary<string, object> replacements = null)
	{
		return ZLoc.T("Item", protoData.id + kExpiredDescriptionSuffix, replacements);
	}

	public static string GetItemExpiredTitleKey(this ProtoData protoData)
	{
		return protoData.id + kExpiredSuffix;
	}

	public static string GetItemExpiredDescriptionKey(this ProtoData protoData)
	{
		return protoData.id + kExpiredDescriptionSuffix;
	}

	public static string GetQuestName(this ProtoData protoData, Dictionary<string, object> replacements = null)
    {
		return ZLoc.T("Quest", protoData.id + "_name", replacements);
    }

	public static string GetQuestIntroName(this ProtoData protoData, Dictionary<string, object> replacements = null)
	{
		return ZLoc.T("Quest", protoData.id + "_introname", replacements);
	}

	public static string GetQuestDescription(this ProtoData protoData, Dictionary<string, object> replacements = null)
    {
		return ZLoc.T("Quest", protoData.id + "_description", replacements);
    }

	public static string GetQuestIntroDescription(this ProtoData protoData, Dictionary<string, object> replacements = null)
	{
		return ZLoc.T("Quest", protoData.id + "_introdescription", replacements);
	}

	public static string GetQuestOutroDescription(this ProtoData protoData, Dictionary<string, object> replacements = null)
	{
		return ZLoc.T("Quest", protoData.id + "_completionText", replacements);
	}

	public static string GetQuestTaskDescription(this ProtoQuestTask protoData, int taskIndex, Dictionary<string, object> replacements = null)
    {
        // The key is built from the quest field, not an id, with the index formatted invariantly.
        // Quest "q1" with index 3 gives "q1_task3".
        return ZLoc.T("Quest", protoData.quest + "_task" + WellezoConvert.ToStringInvariant(taskIndex), replacements);
    }
    
    public static string GetQuestTaskHint(this ProtoQuestTask protoData, int taskIndex, Dictionary<string, object> replacements = null)
    {
        // This is the task key from GetQuestTaskDescription with "_hint" appended, for example
        // "q1_task3_hint".
        return ZLoc.T("Quest", protoData.quest + "_task" + WellezoConvert.ToStringInvariant(taskIndex) + "_hint", replacements);
    }

    public static string GetQuestLineName(this ProtoQuest protoItem, Dictionary<string, object> replacements = null)
    {
		// The key comes from questLine, so every quest sharing a line resolves to the same name.
		return ZLoc.T("Quest", protoItem.questLine + "_questLineName", replacements);
    }

	/// <summary>
	/// Marketing popups look up their keys in the separate "Marketing" package.
	/// </summary>
	public static string GetMarketingTitle(this ProtoMarketingPopup protoItem, Dictionary<string, object> replacements = null)
	{
		return ZLoc.T("Marketing", protoItem.id + "_title", replacements);
	}

	public static string GetMarketingBody(this ProtoMarketingPopup protoItem, Dictionary<string, object> replacements = null)
	{
		return ZLoc.T("Marketing", protoItem.id + "_body", replacements);
	}

	public static string GetMarketingActionText(this ProtoMarketingPopup protoItem, Dictionary<string, object> replacements = null)
	{
		return ZLoc.T("Marketing", protoItem.id + "_actiontext", replacements);
	}
}
