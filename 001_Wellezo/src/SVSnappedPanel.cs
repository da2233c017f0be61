using UnityEngine;

/// <summary>
/// A scrolling panel of a grid's items that snaps to one: when a drag on it is released, the item
/// nearest its centre becomes the selected one and the engine is told. The selected item sits at
/// the panel's centre.
/// </summary>
public class SVSnappedPanel : MonoBehaviour
{
	private Transform _selectedItem;

	/// <summary>The item at the panel's centre; setting it moves the grid to bring it there.</summary>
	public Transform SelectedItem
	{
		get { return _selectedItem; }
		set
		{
			_selectedItem = value;
			Transform grid = GetComponentInChildren<UIGrid>().transform;
			grid.position += transform.position - value.position;
		}
	}

	/// <summary>NGUI's press: on release the panel snaps to the item nearest its centre.</summary>
	private void OnPress(bool pressed)
	{
		Transform nearest = null;
		foreach (Transform item in GetComponentInChildren<UIGrid>().GetChildList())
		{
			if (nearest == null || Vector3.Distance(item.position, transform.position) < Vector3.Distance(nearest.position, transform.position))
			{
				nearest = item;
			}
		}
		if (!pressed && nearest != null)
		{
			SelectedItem = nearest;
			SVEngineNotifications.RaisePanelSnapped(gameObject, nearest.gameObject);
		}
	}
}
