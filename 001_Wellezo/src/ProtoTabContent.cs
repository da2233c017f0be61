/// <summary>
/// One tab of a tab control: the title its button shows and the name of the control's child
/// object that holds the tab's content.
/// </summary>
public class ProtoTabContent
{
	public string title;

	public string contentName;
}
