using System.Collections;
using System.ComponentModel;
using System.Linq;
using UnityEngine;

/// <summary>
/// Shows the items of the bound array or list property as cells of its grid: a copy of cellPrefab
/// for each item, whose view model is initialized with the bound view model as its parent and the
/// item as its model (with withIndex, the item and then its index, for cells that take both). The
/// cells are made again when the property announces other items.
/// </summary>
[RequireComponent(typeof(UIGrid))]
public class UIGridBinder : UIBinderBase
{
	[BindableProperty(BindableProperty.PropertyType.Property)]
	public string itemsProperty;

	public GameObject cellPrefab;

	public bool withIndex;

	private object[] _items;

	protected override void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		if (e == null || e.PropertyName == itemsProperty)
		{
			CheckAndBind();
		}
	}

	protected override void OnBind()
	{
		IEnumerable bound = Invoke(hostViewModel, itemsProperty) as IEnumerable;
		object[] items = bound == null ? new object[0] : bound.Cast<object>().ToArray();
		// The same items keep their cells, so a view model announcing all its properties does not
		// remake them.
		if (_items != null && _items.SequenceEqual(items))
		{
			return;
		}
		_items = items;
		UIGrid grid = GetComponent<UIGrid>();
		foreach (Transform cell in grid.GetChildList())
		{
			cell.gameObject.SetActive(false);
			Destroy(cell.gameObject);
		}
		for (int i = 0; i < items.Length; i++)
		{
			GameObject cell = NGUITools.AddChild(gameObject, cellPrefab);
			cell.name = "Cell" + i.ToString("D2");
			ViewModelBase viewModel = cell.GetComponent<ViewModelBase>();
			if (viewModel != null)
			{
				if (withIndex)
				{
					viewModel.Initialize(hostViewModel, items[i], i);
				}
				else
				{
					viewModel.Initialize(hostViewModel, items[i]);
				}
			}
		}
		grid.Reposition();
	}
}
