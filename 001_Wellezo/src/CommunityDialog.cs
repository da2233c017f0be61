using UnityEngine;

/// <summary>
/// The community dialog, whose tabs hold the social features. It opens on its default tab, which a
/// caller may set on the prefab before opening it.
/// </summary>
public class CommunityDialog : MonoBehaviour
{
	private string _defaultTab;

	/// <summary>The tab shown, by id.</summary>
	public string SelectedTab { get; private set; }

	public void SetDefaultTab(string tabId)
	{
		_defaultTab = tabId;
	}

	private void Start()
	{
		SelectedTab = _defaultTab;
	}
}
