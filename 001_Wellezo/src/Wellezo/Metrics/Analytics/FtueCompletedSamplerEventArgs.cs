namespace Wellezo.Metrics.Analytics
{
	/// <summary>A sampler's report of a ftue completed event.</summary>
	public class FtueCompletedSamplerEventArgs : SamplerBaseEventArgs
	{
		public FtueCompletedSamplerEventArgs(bool tracked) : base(tracked)
		{
		}
	}
}
