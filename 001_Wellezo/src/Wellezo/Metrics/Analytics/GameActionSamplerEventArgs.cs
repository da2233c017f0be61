namespace Wellezo.Metrics.Analytics
{
	/// <summary>A sampler's report of a game action event.</summary>
	public class GameActionSamplerEventArgs : SamplerBaseEventArgs
	{
		public GameActionSamplerEventArgs(bool tracked) : base(tracked)
		{
		}
	}
}
