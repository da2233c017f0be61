/// <summary>
/// Interface for an Ads Platform.
/// </summary>
public interface IAdsPlatform
{
    /// <summary>
    /// Initialize the specific platform instance.
    /// </summary>
    /// <param name="srd">callback for ads finished and parent platform is asking to show the reward dialog</param>
    /// <param name="ovf">callback for ads finished and platform is notifying that it's done</param>
    void Init(AdsPlatformManager.ShowRewardDialogDelegate srd, AdsPlatformManager.OnVideoFinishedDelegate ovf);

    /// <summary>
    /// Precache put show Video if active
    /// </summary>
    void PreCacheAndShowVideoAd(string type);

    /// <summary>
    /// Check if platform can show
    /// </summary>
    /// <param name="slotId">Slot ID to check that the slot is ready to show</param>
    /// <returns>True if Video ad can or can't be shown</returns>
    bool CanShowVideoAd(string slotId);

    /// <summary>
    /// Tell the platform to grant views if it uses it
    /// </summary>
    void NotifyCreditGranted();

    /// <summary>
    /// Fade to black and possibly pause game logic for ads
    /// </summary>
    void ShowVideoAdPreSetup();


    /// <summary>
    /// Called when the platform is being destroyed, clean up open references
    /// </summary>
    void Destroy();

    /// <summary>
    /// Gets Current Slot ID
    /// </summary>
    string CurrentSlotId();
}
