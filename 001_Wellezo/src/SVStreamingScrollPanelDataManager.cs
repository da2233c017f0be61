using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Fills a scroll panel's grid a page at a time from the ISVStreamingScrollPanel on its object:
/// the first page is asked for when it starts, the next one by FetchNextPage when a drag of DragPanel
/// ends with the grid's last cell dragged to where its first stood (the view's end). Each item gets
/// a cell, a copy of cellPrefab under the grid, that the panel's PopulateCell fills. A page shorter
/// than pageSize ends the list. Reset starts again from the first page; without clearGrid the cells
/// shown stay until the new pages refill them.
/// </summary>
public class SVStreamingScrollPanelDataManager : MonoBehaviour
{
	/// <summary>Hands over the items of the page asked for at fetchOffset.</summary>
	public delegate void FetchDataCallback(int fetchOffset, int fetchLimit, List<object> data);

	public UIGrid grid;

	public GameObject cellPrefab;

	public int pageSize = 10;

	/// <summary>The scroll view the cells are dragged in.</summary>
	public UIScrollView DragPanel;

	/// <summary>The panel the manager fills: the manager itself, with its DragPanel.</summary>
	public SVStreamingScrollPanelDataManager StreamingPanel { get { return this; } }

	private int _count;
	private int _generation;
	private bool _fetching;
	private bool _reachedEnd;

	/// <summary>How many items the pages fetched so far have held.</summary>
	public int Count { get { return _count; } }

	private void Start()
	{
		if (DragPanel != null)
		{
			DragPanel.onDragFinished += OnDragFinished;
		}
		FetchNextPage();
	}

	private void OnDragFinished()
	{
		Transform last = grid.GetChildList().LastOrDefault();
		Vector3 shown = last == null ? Vector3.zero : last.localPosition + DragPanel.scrollOffset;
		if (shown.x <= 0f && shown.y >= 0f)
		{
			FetchNextPage();
		}
	}

	public void Reset(bool clearGrid)
	{
		_generation++;
		_count = 0;
		_fetching = false;
		_reachedEnd = false;
		if (clearGrid && grid != null)
		{
			foreach (Transform cell in grid.GetChildList())
			{
				cell.gameObject.SetActive(false);
				Destroy(cell.gameObject);
			}
		}
		FetchNextPage();
	}

	/// <summary>Asks the panel for the next page, unless one is on its way or the list has ended.</summary>
	public void FetchNextPage()
	{
		ISVStreamingScrollPanel panel = GetComponents<ISVStreamingScrollPanel>().FirstOrDefault();
		if (panel == null || _fetching || _reachedEnd)
		{
			return;
		}
		_fetching = true;
		int generation = _generation;
		panel.PerformFetch(_count, pageSize, (offset, limit, data) =>
		{
			if (generation == _generation && offset == _count)
			{
				ShowPage(panel, data ?? new List<object>(), limit);
			}
		});
	}

	private void ShowPage(ISVStreamingScrollPanel panel, List<object> data, int limit)
	{
		_fetching = false;
		List<Transform> cells = grid.GetChildList();
		foreach (object item in data)
		{
			GameObject cell = _count < cells.Count ? cells[_count].gameObject : NGUITools.AddChild(grid.gameObject, cellPrefab);
			cell.name = "Cell" + _count.ToString("D4");
			panel.PopulateCell(cell, item);
			_count++;
		}
		if (data.Count < limit)
		{
			_reachedEnd = true;
			foreach (Transform extra in cells.Skip(_count))
			{
				extra.gameObject.SetActive(false);
				Destroy(extra.gameObject);
			}
		}
		grid.Reposition();
	}
}
