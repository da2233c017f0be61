namespace Wellezo.Metrics.Analytics
{
	/// <summary>A sampler's report of a tutorial completed event.</summary>
	public class TutorialCompletedSamplerEventArgs : SamplerBaseEventArgs
	{
		public TutorialCompletedSamplerEventArgs(bool tracked) : base(tracked)
		{
		}
	}
}
