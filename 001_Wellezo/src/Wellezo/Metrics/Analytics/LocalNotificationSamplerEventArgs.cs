namespace Wellezo.Metrics.Analytics
{
	/// <summary>A sampler's report of a local notification event.</summary>
	public class LocalNotificationSamplerEventArgs : SamplerBaseEventArgs
	{
		public LocalNotificationSamplerEventArgs(bool tracked) : base(tracked)
		{
		}
	}
}
