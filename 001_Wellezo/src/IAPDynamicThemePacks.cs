using System.Collections.Generic;

/// <summary>The theme packs' teasers in the inbox: the ones the player dismissed.</summary>
public class IAPDynamicThemePacks
{
	public static readonly IAPDynamicThemePacks Instance = new IAPDynamicThemePacks();

	private readonly HashSet<string> _dismissedTeasers = new HashSet<string>();

	public void DismissTeaser(ProtoInAppPurchase item)
	{
		_dismissedTeasers.Add(item.id);
	}
}
