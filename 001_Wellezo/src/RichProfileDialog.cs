/// <summary>
/// The dialog showing a player's full profile: set up with Initialize, the Friend to show as its
/// first model (and their club after it).
/// </summary>
public class RichProfileDialog : ViewModelBase
{
}
