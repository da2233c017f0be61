/*
 * Sends non-empty input text to the parent chat contents and closes this dialog; Initialize must
 * run first so the parent is known.
 */
using UnityEngine;

public class BeachClubChatInputDialogUnity : ViewModelBase
{
	public UIInput textInput;
	public UILabel debugText;
	
	protected BeachClubChatContents chatPanel;
	
	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		// A parent of any other type leaves this null, so sends are ignored.
		chatPanel = parent as BeachClubChatContents;
	}
	
	public void OnSendClicked()
	{
		if (chatPanel != null && textInput != null && !string.IsNullOrEmpty(textInput.value))
		{
			chatPanel.OnUnitySendChatFromDialog(textInput.value);
			SVUIManager.Instance.CloseDialog(gameObject);
		}
	}
}
