using UnityEngine;

/// <summary>
/// The dialog to choose friends to send a gift to: on start it lists the player's friends on the
/// connected networks ("Friends" children, one per friend, with their name).
/// </summary>
public class SocialGiftMFSDialog : SVDialog
{
	protected virtual void Start()
	{
		Transform list = transform.Find("Friends") ?? NGUITools.AddChild(gameObject).transform;
		list.name = "Friends";
		UIHelper.RemoveAllChildren(list.gameObject);
		foreach (string pid in SVGameManager.Instance.Server.Social.FriendsOf(SVGameManager.PlayerIDString))
		{
			Friend friend = SocialManager.Instance.GetFriendByPID(pid);
			if (friend != null)
			{
				GameObject cell = NGUITools.AddChild(list.gameObject);
				cell.name = pid;
				cell.AddComponent<UILabel>().text = friend.FarmName;
			}
		}
	}
}
