using System;

/// <summary>
/// The view model of the Connect4 sub reward dialog (the chest of a solved board): collecting
/// closes the dialog and tells the event.
/// </summary>
public class Connect4EventV2SubRewardViewModel : ViewModelBase
{
	public static event Action OnDialogRewardClosed;

	public void collect()
	{
		SVUIManager.Instance.CloseDialog(gameObject);
		if (OnDialogRewardClosed != null)
		{
			OnDialogRewardClosed();
		}
	}
}
