/*
 * Groups the visible in-app purchases of one card type by their dynamicGroup name, keeping each
 * group's members in enumeration order. Callers can then pick a member by pricing tier and
 * discount.
 */
using System.Collections.Generic;
using System.Linq;


public class IAPDynamicGroup
{
public string groupName;
	public List<ProtoInAppPurchase> iaps;

	public IAPDynamicGroup(List<ProtoInAppPurchase> list)
	{
		// The list must be non-empty. With an empty list, FirstOrDefault returns null and this
		// line throws.
		groupName = list.FirstOrDefault().dynamicGroup;
		iaps = list;
	}

	/// <summary>
	/// Returns the first member whose dynamicPricing is 0 or equal to pricing, and whose discount
	/// matches exactly. A dynamicPricing of 0 matches any pricing. Returns null when no member
	/// matches.
	/// </summary>
	public ProtoInAppPurchase FindPricing(int pricing, int discount)
	{
		ProtoInAppPurchase found = null;
		foreach (ProtoInAppPurchase iap in iaps)
		{
			if (iap.dynamicPricing == 0 || iap.dynamicPricing == pricing)
			{
				if (iap.dynamicDiscount == discount)
				{
					found = iap;
					break;
				}
			}
		}
		return found;
	}

	public static List<IAPDynamicGroup> FindGroups(IAPCardType cardType)
	{
		SODictionary<List<ProtoInAppPurchase>> groups = new SODictionary<List<ProtoInAppPurchase>>();
		foreach (ProtoInAppPurchase iap in SVProtoDatabase.GetDataByType<ProtoInAppPurchase>(true).Values)
		{
			// Skips other card types, ungrouped purchases and hidden purchases, so every group
			// created below has at least one member.
			if (iap.cardType != cardType || string.IsNullOrEmpty(iap.dynamicGroup) || !iap.showToUser)
			{
				continue;
			}
			List<ProtoInAppPurchase> groupList;
			if (!groups.TryGetValue(iap.dynamicGroup, out groupList))
			{
				groupList = new List<ProtoInAppPurchase>();
				groups[iap.dynamicGroup] = groupList;
			}
			groupList.Add(iap);
		}
		List<IAPDynamicGroup> result = new List<IAPDynamicGroup>();
		foreach (object groupValue in groups.Values)
		{
			// Values are enumerated as object and cast back to the list type that was stored
			// above.
			List<ProtoInAppPurchase> groupIaps = groupValue as List<ProtoInAppPurchase>;
			result.Add(new IAPDynamicGroup(groupIaps));
		}
		return result;
	}
}
