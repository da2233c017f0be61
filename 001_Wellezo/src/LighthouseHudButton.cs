/*
 * Shows or hides a HUD alert badge for one lighthouse, rechecking at start and on every
 * resource-change notification; the badge shows only when the first FTUE is finished, the merchant
 * is open, and some lighthouse offer passes its check.
 */
using UnityEngine;

public class LighthouseHudButton : MonoBehaviour
{
    public GameObject AlertBadge;
    private MerchantManager _mm;
    private string id = "Lighthouse_01";

    private void Start()
    {
        _mm = MerchantManager.Instance;
		// Checks once before subscribing so the badge is correct without waiting for a
		// notification; the arguments are ignored.
		OnResourceChanged(string.Empty, string.Empty, 0, 0, true);
		SVEngineNotifications.ResourceChanged += OnResourceChanged;
    }

	private void OnDestroy()
	{
		// Unsubscribing stops the static event from calling into a destroyed component.
		SVEngineNotifications.ResourceChanged -= OnResourceChanged;
	}

	private void OnResourceChanged(string inventoryName, string itemName, int amount, int delta, bool updateHud = true)
	{
        if (AlertBadge)
		    AlertBadge.SetActive(ShowBadge());
    }

    private bool ShowBadge()
    {
        if (_mm == null)
            return false;

        // A null merchant instance skips the open check instead of hiding the badge.
        if ((
            !LighthouseMerchantBehavior.isFirstFtueFinished() || 
            LighthouseMerchantBehavior.Instance != null && !LighthouseMerchantBehavior.Instance.IsLighthouseMerchantOpen()
            ))
            return false;

        var tempOffers = _mm.GetLighthouseOffers(id);

        if (tempOffers != null)
        {
            for (var i = 0; i < tempOffers.Count; i++)
            {
                var offer = tempOffers[i];
                // Returns at the first offer whose check passes.
                if (offer.check())
                    return true;
            }
        }

        return false;
    }
}
