using System;
using UnityEngine;

/// <summary>
/// The video ads' platform: shows video ads, and tells the screens when ad views change and when
/// the cross-promotion banner is to be shown or hidden.
/// </summary>
public class AdsPlatformManager : MonoBehaviour
{
	public delegate void ShowRewardDialogDelegate(string slotId);

	public delegate void OnVideoFinishedDelegate(string slotId, bool completed);

	public static AdsPlatformManager Instance { get; private set; }

	/// <summary>Raised with whether the cross-promotion banner may show.</summary>
	public static event Action<bool> ToggleXpromoVisibility;

	/// <summary>Raised when the ad views left change.</summary>
	public event Action UpdateViews;

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public static void RaiseToggleXpromoVisibility(bool visible)
	{
		ToggleXpromoVisibility?.Invoke(visible);
	}

	/// <summary>
	/// Shows a video ad of the slot through the ad network's package; onFinished hears whether it
	/// was watched to the end.
	/// </summary>
	public void ShowVideoAd(string slotId, OnVideoFinishedDelegate onFinished)
	{
		if (UnityAdsBootstrap.UnityAdsPackage == null)
		{
			UnityAdsBootstrap.UnityAdsPackage = new Wellezo.Ads.UnityAdsWrapper.UnityAdsPackage();
		}
		UnityAdsBootstrap.UnityAdsPackage.ShowVideo(slotId, completed => onFinished(slotId, completed));
	}

	public void RaiseUpdateViews()
	{
		UpdateViews?.Invoke();
	}
}
