/// <summary>
/// What a back button press may do, as the dialog's handler leaves it: whether the press counts,
/// and whether the dialog is then closed for it.
/// </summary>
public struct BackButtonFlags
{
	public bool BackButtonEnabled;
	public bool CloseDialogInEngine;
}
