namespace Wellezo.Metrics.Analytics
{
	/// <summary>A sampler's report of a game language event.</summary>
	public class GameLanguageSamplerEventArgs : SamplerBaseEventArgs
	{
		public GameLanguageSamplerEventArgs(bool tracked) : base(tracked)
		{
		}
	}
}
