using UnityEngine;

/// <summary>
/// The boost dialog's view model: it hosts a slot per boost on offer, and closes the dialog it is
/// on.
/// </summary>
public class BoostViewModel : ViewModelBase
{
	/// <summary>Closes the dialog this view model sits on.</summary>
	public void OnCloseClick()
	{
		SVUIManager.Instance.CloseDialog(gameObject, false);
	}
}
