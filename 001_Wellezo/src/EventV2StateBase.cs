/// <summary>
/// What every timed event's state shows to the screens: whether the event is open to this player
/// and to all. The states themselves derive from StateMachineState through EventV2State.
/// </summary>
public interface EventV2StateBase
{
	bool IsActiveForMeState { get; }
	bool IsActiveForAllState { get; }
}
