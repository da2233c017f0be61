/// <summary>
/// The view model of the Connect4 event's order board dialog, which the event closes when the
/// score moves it on.
/// </summary>
public class Connect4EventV2_OrderBoardViewModel : ViewModelBase
{
}
