/// <summary>
/// The social center: the dialog where the player's friends and profile are. Set up with
/// Initialize (the view name, such as "sunshine", as its model).
/// </summary>
public class SocialCenterDialog : ViewModelBase
{
}
