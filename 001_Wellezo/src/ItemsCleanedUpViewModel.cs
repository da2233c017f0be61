/// <summary>
/// The view model of the dialog that tells the player an ended event's items were cleaned up.
/// </summary>
public class ItemsCleanedUpViewModel : ViewModelBase
{
}
