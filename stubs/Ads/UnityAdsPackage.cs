// Stand-in for the maker's wrapper of a video ad network: a video asked for stays on screen until
// a test's own call finishes it (watched to the end or skipped); nothing is fetched or shown.
using System;

namespace Wellezo.Ads.UnityAdsWrapper
{
	public class UnityAdsPackage
	{
		Action<bool> _onFinished;

		/// <summary>The placement of the video on screen, or null.</summary>
		public string Playing { get; private set; }

		/// <summary>Shows a video of the placement; onFinished hears whether it was watched to the end.</summary>
		public void ShowVideo(string placement, Action<bool> onFinished)
		{
			Playing = placement;
			_onFinished = onFinished;
		}

		/// <summary>Ends the video on screen; a test calls it.</summary>
		public void FinishVideo(bool watchedToTheEnd)
		{
			Action<bool> onFinished = _onFinished;
			_onFinished = null;
			Playing = null;
			onFinished?.Invoke(watchedToTheEnd);
		}
	}
}
