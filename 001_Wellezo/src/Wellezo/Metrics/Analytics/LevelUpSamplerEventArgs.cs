namespace Wellezo.Metrics.Analytics
{
	/// <summary>A sampler's report of a level up event.</summary>
	public class LevelUpSamplerEventArgs : SamplerBaseEventArgs
	{
		public LevelUpSamplerEventArgs(bool tracked) : base(tracked)
		{
		}
	}
}
