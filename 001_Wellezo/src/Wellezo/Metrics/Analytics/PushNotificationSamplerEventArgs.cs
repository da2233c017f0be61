namespace Wellezo.Metrics.Analytics
{
	/// <summary>A sampler's report of a push notification event.</summary>
	public class PushNotificationSamplerEventArgs : SamplerBaseEventArgs
	{
		public PushNotificationSamplerEventArgs(bool tracked) : base(tracked)
		{
		}
	}
}
