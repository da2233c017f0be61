using System;

namespace Wellezo.Metrics.Analytics
{
	/// <summary>What a sampler reports: whether the event it saw is tracked.</summary>
	public class SamplerBaseEventArgs : EventArgs
	{
		public SamplerBaseEventArgs(bool tracked)
		{
			Tracked = tracked;
		}

		public bool Tracked { get; private set; }
	}
}
