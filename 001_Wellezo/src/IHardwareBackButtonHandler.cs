using UnityEngine;

/// <summary>
/// Interface for handling the back-key/button. On Android that's the HW back button. on other platforms it is the esc key.
/// </summary>
public interface IHardwareBackButtonHandler
{
	/// <summary>
	/// flags is passed by ref, so the handler's changes reach the caller.
	/// </summary>
	void OnHardwareBackButtonPressed(ref BackButtonFlags flags);
}
