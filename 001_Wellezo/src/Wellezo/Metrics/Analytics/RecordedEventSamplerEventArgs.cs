/*
 * Holds a single recorded analytics event: its name, game phase and user data, plus the base
 * tracked flag.
 */
namespace Wellezo.Metrics.Analytics
{
  public class RecordedEventSamplerEventArgs : SamplerBaseEventArgs
  {
    public RecordedEventSamplerEventArgs(bool tracked, GamePhase gamePhase, string userData, string eventName)
      : base(tracked)
    {
      this.GamePhase = gamePhase;
      this.UserData = userData;
      this.EventName = eventName;
    }

    /// <summary>
    /// Private setters mean these values are fixed once the constructor runs.
    /// </summary>
    public string EventName { get; private set; }
    public GamePhase GamePhase { get; private set; }
    public string UserData { get; private set; }
  }
}
