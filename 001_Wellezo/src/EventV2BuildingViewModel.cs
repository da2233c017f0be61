/// <summary>
/// The view model of a timed event's building on the farm, initialized with the event's context.
/// </summary>
public class EventV2BuildingViewModel : EventV2_ContextViewModel
{
}
