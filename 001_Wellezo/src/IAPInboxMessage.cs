/// <summary>
/// Presents an in-app purchase as a sender-less inbox entry with fixed priority 1, identified by
/// "iap_" plus the item id. It is active while not dismissed, while the item exists, and while
/// either its unlock level exceeds the player's level or its purchase requirements are met. Dismiss
/// also dismisses the theme-pack teaser.
/// </summary>
public class IAPInboxMessage : BaseInboxMessage
{
	public bool _dismissed;

	public ProtoInAppPurchase Item { get; private set; }

	public IAPInboxMessage(ProtoInAppPurchase item)
	{
		Item = item;
	}

	public void Dismiss()
	{
		_dismissed = true;
		IAPDynamicThemePacks.Instance.DismissTeaser(Item);
	}

	public override Friend Sender
	{
		get
		{
			return null;
		}
	}

	public override string SenderId
	{
		get
		{
			return null;
		}
	}

	public override bool IsActive
	{
		get
		{
			if (_dismissed)
			{
				return false;
			}
			return Item != null && (Item.levelUnlock > SVLevelManager.Instance.Level || IAPManager.Instance.MeetsRequirements(Item, 0));
		}
	}

	public override string MessageId
	{
		get
		{
			return "iap_" + Item.id;
		}
	}

	public override int Priority
	{
		get
		{
			return 1;
		}
	}

	public override string GenericIdentifier
	{
		get
		{
			return null;
		}
	}
}
