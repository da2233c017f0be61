/// <summary>
/// The animal XP boost's message-of-the-day card: it marks the card as shown, which lets the
/// boost's dialog pop again later, and its okay button opens that dialog.
/// </summary>
public class AnimalXPBoostMOTDViewModel : ViewModelBase, IMotdData
{
	public ProtoMotd MotdData { get; set; }

	public MotdMainDialog MotdMainDialog { get; set; }

	public void Start()
	{
		AnimalXPBoostManager.Instance.IsMotdShown = true;
		Initialize(null);
	}

	/// <summary>Opens the boost's dialog, which closes the dialogs before it, this card among them.</summary>
	public void OnOkayClick()
	{
		AnimalXPBoostManager.Instance.openAnimalXPBoostDialog();
	}

	public void OnCloseClick()
	{
		SVDialog dialog = GetComponent<SVDialog>();
		if (dialog != null)
		{
			dialog.CloseDialog(false, false);
		}
		else if (MotdMainDialog != null)
		{
			MotdMainDialog.DismissCardNow(this);
		}
	}
}
