/// <summary>
/// Defines a state that exposes a single Update method for its owner to call.
/// </summary>
public interface IStateMachineStateUpdate {
	void Update();
}
