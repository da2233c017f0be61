/*
 * Binds one tab of a gem tab set. Initialize keeps the first model only when exactly two models
 * are passed and the first is a ProtoEventV2GemTab. The getters read icon, name, prefab and
 * selection from it, with empty or null defaults. A click passes the tab data to a parent that
 * implements ITabController.
 */
using Com.Cymetec.ClientFramework;
using Com.Cymetec.ClientFramework.UI;
using UnityEngine;

public class TabViewModel : ViewModelBase
{
	protected ProtoEventV2GemTab _tabData;
	
	public TabViewModel() 
	{}
	
	public override void Initialize(ViewModelBase parent, params object[] models) 
	{
		base.Initialize(parent, models);

		// The second model is required for the count to match but is never read.
		if (models.Length != 2 
			|| !(models[0] is ProtoEventV2GemTab))
		{
			return;
		}

		_tabData = models[0] as ProtoEventV2GemTab;
	}
	
	public string tabImage
	{
		get { return _tabData != null ? _tabData.icon : string.Empty; }
	}

	public string tabName
	{
		get { return _tabData != null ? _tabData.name : string.Empty; }
	}

	public GameObject tabPanelRuntimeGameObject
	{
		get { return _tabData != null ? _tabData.RuntimePrefab : null; }
	}

	[Observe(ObserveFrequency.Frame)]   
	public bool tabStatus
	{
		get { return _tabData != null ? _tabData.tabSelected : false; }
	}

	private void OnClick()
	{
		if (_parent is ITabController)
		{
			(_parent as ITabController).OnTabSelected(_tabData);
		}
	}
}
