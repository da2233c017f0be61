namespace Wellezo.Metrics.Analytics
{
	/// <summary>A sampler's report of a game economy action event.</summary>
	public class GameEconomyActionSamplerEventArgs : SamplerBaseEventArgs
	{
		public GameEconomyActionSamplerEventArgs(bool tracked) : base(tracked)
		{
		}
	}
}
