using UnityEngine;

/// <summary>
/// The view model of a timed event's main dialog; the event's states find the open one to close it.
/// It shows the event's tabs (its data's gemTabs), a TabViewModel cell each under tabGrid, and the
/// selected tab's content, a copy of the tab's prefab under content whose view models show the
/// event: its context, or for the weekly challenge its tournament. The first tab opens selected.
/// </summary>
public class EventV2_GEM_MainViewModel : ViewModelBase, ITabController
{
	public UIGrid tabGrid;
	public GameObject tabCellPrefab;
	public Transform content;

	private IEventTypeV2Context _eventContext;
	private GameObject _tabContent;

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		_eventContext = models.Length > 0 ? models[0] as IEventTypeV2Context : null;
		base.Initialize(parent, models);
		ProtoEventV2GemTab[] tabs = getTabs;
		if (tabGrid != null && tabCellPrefab != null)
		{
			foreach (ProtoEventV2GemTab tab in tabs)
			{
				NGUITools.AddChild(tabGrid.gameObject, tabCellPrefab).GetComponent<TabViewModel>().Initialize(this, tab, _eventContext);
			}
			tabGrid.Reposition();
		}
		if (tabs.Length > 0)
		{
			OnTabSelected(tabs[0]);
		}
	}

	public IEventTypeV2Context getEventContext
	{
		get { return _eventContext; }
	}

	public ProtoEventV2GemTab[] getTabs
	{
		get { return _eventContext == null || _eventContext.GemTabs == null ? new ProtoEventV2GemTab[0] : _eventContext.GemTabs; }
	}

	/// <summary>The index of the selected tab, or -1.</summary>
	public int getSelectedTabIndex
	{
		get { return System.Array.FindIndex(getTabs, tab => tab.tabSelected); }
	}

	/// <summary>Selects the tab and shows its content in place of the last tab's.</summary>
	public void OnTabSelected(ProtoEventV2GemTab selectedTab)
	{
		foreach (ProtoEventV2GemTab tab in getTabs)
		{
			tab.tabSelected = tab == selectedTab;
		}
		if (_tabContent != null)
		{
			Destroy(_tabContent);
			_tabContent = null;
		}
		if (selectedTab.RuntimePrefab != null)
		{
			_tabContent = NGUITools.AddChild(content != null ? content.gameObject : gameObject, selectedTab.RuntimePrefab);
			WeeklyChallengeEventV2Manager.EventContext weekly = _eventContext as WeeklyChallengeEventV2Manager.EventContext;
			object model = weekly != null ? (object)weekly.Tournament : _eventContext;
			foreach (ViewModelBase viewModel in _tabContent.GetComponents<ViewModelBase>())
			{
				viewModel.Initialize(this, model);
			}
		}
		NotifyPropertyChanged("getSelectedTabIndex");
	}
}
