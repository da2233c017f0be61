using System.Collections.Generic;

/// <summary>
/// Gifting between network friends: it keeps the friends whose first gift this player has claimed
/// in the three-times experiment, so that each friend's counts once.
/// </summary>
public class FacebookGiftingManager
{
	private readonly HashSet<string> _claimed3xReceipts = new HashSet<string>();

	private static FacebookGiftingManager s_instance;

	public static FacebookGiftingManager Instance
	{
		get { return s_instance ?? (s_instance = new FacebookGiftingManager()); }
	}

	/// <summary>Claims the friend's three-times receipt; says whether it was not yet claimed.</summary>
	public bool Claim3xReceiptFromFriend(string friendPID)
	{
		return _claimed3xReceipts.Add(friendPID);
	}
}
