using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A row of tabs: Setup makes a button per tab, titled with its text, under tabGrid (or the
/// control itself). Tapping a button selects its tab, which shows the child object named by the
/// tab's content and hides the other tabs' contents.
/// </summary>
public class UITabControl : MonoBehaviour
{
	public UIGrid tabGrid;

	private readonly List<ProtoTabContent> _tabs = new List<ProtoTabContent>();
	private readonly List<GameObject> _buttons = new List<GameObject>();

	public IList<ProtoTabContent> Tabs { get { return _tabs.ToArray(); } }

	public IList<GameObject> TabButtons { get { return _buttons.ToArray(); } }

	public int SelectedIndex { get; private set; } = -1;

	public void Setup(IEnumerable<ProtoTabContent> tabs, int selectedIndex)
	{
		foreach (GameObject button in _buttons)
		{
			Destroy(button);
		}
		_buttons.Clear();
		_tabs.Clear();
		_tabs.AddRange(tabs);
		GameObject parent = tabGrid != null ? tabGrid.gameObject : gameObject;
		for (int i = 0; i < _tabs.Count; i++)
		{
			int index = i;
			GameObject button = NGUITools.AddChild(parent);
			button.name = "Tab" + i;
			button.AddComponent<UILabel>().text = _tabs[i].title;
			button.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => Select(index)));
			_buttons.Add(button);
		}
		if (tabGrid != null)
		{
			tabGrid.Reposition();
		}
		Select(selectedIndex);
	}

	public void Select(int index)
	{
		if (index < 0 || index >= _tabs.Count)
		{
			return;
		}
		SelectedIndex = index;
		for (int i = 0; i < _tabs.Count; i++)
		{
			Transform content = string.IsNullOrEmpty(_tabs[i].contentName) ? null : transform.Find(_tabs[i].contentName);
			if (content != null)
			{
				content.gameObject.SetActive(i == index);
			}
		}
	}
}
