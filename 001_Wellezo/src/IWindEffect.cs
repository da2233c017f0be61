/// <summary>
/// Defines methods that start and stop a wind effect.
/// </summary>
public interface IWindEffect 
{
    void StartWindEffect();
    void StopWindEffect();
}
