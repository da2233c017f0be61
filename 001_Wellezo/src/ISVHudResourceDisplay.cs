/*
 * Defines a HUD widget that says which resources it shows, updates them by total and delta, and
 * gives a doober anchor.
 */
using UnityEngine;

public interface ISVHudResourceDisplay 
{
    bool DisplaysResource(string resourceName);
    void SetDisplayAmount(string resource, int totalAmount, int deltaAmount);
    GameObject GetDooberAnchor();

    bool IsNotOnHUD();  // For tycoon events.
}
