/*
 * Keeps the snapped panel's selection away from the grid's ends once the grid holds more than
 * maxObjects children. Start caches the child transforms once, and each PanelSnapped event remaps
 * the snapped object to a clamped index.
 */
using UnityEngine;
using System.Collections.Generic;
using Legacy.Wellezo.Dravalin;
using SimpleJSON;

[RequireComponent(typeof(SVSnappedPanel))]
public class SnappedPanelDragController : MonoBehaviour
{
	public GameObject Grid;
	public int maxObjects = 5;
	private List<Transform> _transforms;
	private SVSnappedPanel _snappedPanel;

	// Use this for initialization
	void Start()
	{
		_snappedPanel = GetComponent<SVSnappedPanel>();
		SVEngineNotifications.PanelSnapped += HandlePanelSnapped;
		_transforms = new List<Transform>();
		foreach (Transform _transform in Grid.transform)
		{
			_transforms.Add(_transform);
		}
	}

	private void HandlePanelSnapped(GameObject panel, GameObject gameObject)
	{
		if (_transforms.Count > maxObjects)
		{
			int index = _transforms.IndexOf(gameObject.transform);
			// With 8 items, indices clamp to 2..5, so snapping onto item 0 or 7 selects item 2 or
			// 5.
			index = Mathf.Clamp(index, 2, (_transforms.Count - 3));
			_snappedPanel.SelectedItem = _transforms[index];
		}
	}

	private void OnDestroy()
	{
		SVEngineNotifications.PanelSnapped -= HandlePanelSnapped;
	}
}
