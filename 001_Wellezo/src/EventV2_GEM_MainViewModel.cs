/// <summary>
/// The view model of a timed event's main dialog; the event's states find the open one to close it.
/// </summary>
public class EventV2_GEM_MainViewModel : ViewModelBase
{
}
