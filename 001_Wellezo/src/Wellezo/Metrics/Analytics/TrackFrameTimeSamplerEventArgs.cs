/*
 * Holds a frame-time sample's game phase and user data with the base tracked flag; only the
 * constructor sets them.
 */
namespace Wellezo.Metrics.Analytics
{
  public class TrackFrameTimeSamplerEventArgs : SamplerBaseEventArgs
  {
    public TrackFrameTimeSamplerEventArgs(bool tracked, GamePhase gamePhase, string userData)
      : base(tracked)
    {
      this.GamePhase = gamePhase;
      this.UserData = userData;
    }

    public GamePhase GamePhase { get; private set; }
    public string UserData { get; private set; }
  }
}
