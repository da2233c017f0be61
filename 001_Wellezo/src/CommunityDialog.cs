using System;
using UnityEngine;

/// <summary>
/// The community dialog, whose tabs hold the social features. It opens on its default tab, which a
/// caller may set on the prefab before opening it; once started it raises OnCommunityDialogStarted,
/// and selecting one of its tabs shows that tab.
/// </summary>
public class CommunityDialog : MonoBehaviour
{
	/// <summary>Saved with the prefab, so a tab set on the prefab is the one its copies open on.</summary>
	[SerializeField]
	private string _defaultTab;

	public static CommunityDialog Instance { get; private set; }

	/// <summary>Raised when an opened dialog has started, so its tabs can be selected.</summary>
	public static event Action OnCommunityDialogStarted;

	public ToggleTab BoostTab;

	public ToggleTab BoostCollectionTab;

	/// <summary>The tab shown, by id.</summary>
	public string SelectedTab { get; private set; }

	public void SetDefaultTab(string tabId)
	{
		_defaultTab = tabId;
	}

	public void Close()
	{
		SVUIManager.Instance.CloseDialog(gameObject);
	}

	private void Awake()
	{
		Instance = this;
		if (BoostTab == null)
		{
			BoostTab = AddTab("Boosts");
		}
		if (BoostCollectionTab == null)
		{
			BoostCollectionTab = AddTab("BoostCollection");
		}
	}

	/// <summary>A tab the prefab lacks, made as a child named after its id.</summary>
	private ToggleTab AddTab(string tabId)
	{
		GameObject tab = NGUITools.AddChild(gameObject);
		tab.name = tabId;
		tab.AddComponent<SVTab>();
		ToggleTab toggle = tab.AddComponent<ToggleTab>();
		toggle.Selected += selected => SelectedTab = selected.name;
		return toggle;
	}

	private void Start()
	{
		SelectedTab = _defaultTab;
		OnCommunityDialogStarted?.Invoke();
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}
}
