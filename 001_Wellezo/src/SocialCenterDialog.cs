using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The social center: the dialog where the player's friends are, each as a cell with the friend's
/// picture and level. Set up with Initialize (the view name, such as "sunshine", as its model).
/// </summary>
public class SocialCenterDialog : ViewModelBase
{
	public const string DefaultView = "friends";

	/// <summary>The view the social center shows: the one it was opened on, else its friends.</summary>
	public string View { get; private set; }

	/// <summary>The player's friends whose game data the game has.</summary>
	public List<Friend> Friends
	{
		get
		{
			return SVGameManager.Instance.Server.Social.FriendsOf(SVGameManager.PlayerIDString)
				.Select(pid => SocialManager.Instance.GetFriendByPID(pid))
				.Where(friend => friend != null)
				.ToList();
		}
	}

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		View = models != null && models.Length > 0 && models[0] is string ? (string)models[0] : DefaultView;
		NotifyAllPropertiesChanged();
	}
}
