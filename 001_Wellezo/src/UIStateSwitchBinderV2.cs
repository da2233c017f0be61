/*
 * Activates GameObjects according to a state value from the view model. On first bind BuildData
 * inverts the serialized state-to-objects array into a map from each object to every state it is
 * listed under. OnBind then activates each object whose set holds the state string and deactivates
 * the rest, refreshes the nearest UIPanel above each activated object, and repositions the nearest
 * UIGrid above this binder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using UnityEngine;

[Serializable]
[StructLayout(LayoutKind.Sequential)]
public class StateObjectPair
{
	public string state;

	public GameObject gameObject;
}

[Serializable]
public class StateObjectArrayPair
{
	public string state;

	public GameObject[] gameObjects;
}

public class UIStateSwitchBinderV2 : UIBinderBase
{
	[BindableProperty(BindableProperty.PropertyType.Property)]
	public string stateProperty;

	public StateObjectArrayPair[] array;

	/// <summary>
	/// Built once and never rebuilt, so later edits to array are not seen after the first bind.
	/// </summary>
	private Dictionary<GameObject, HashSet<string>> data;

	protected override void HandlePropertyChanged(object sender, PropertyChangedEventArgs e = null)
	{
		if (e != null && e.PropertyName == stateProperty)
		{
			CheckAndBind();
		}
	}

	private void BuildData()
	{
		data = new Dictionary<GameObject, HashSet<string>>();
		StateObjectArrayPair[] array = this.array;
		foreach (StateObjectArrayPair stateObjectArrayPair in array)
		{
			GameObject[] gameObjects = stateObjectArrayPair.gameObjects;
			foreach (GameObject gameObject in gameObjects)
			{
				if (!(gameObject == null))
				{
					if (!data.TryGetValue(gameObject, out var value))
					{
						// Example: object A listed under "Open" and under "Locked" ends up as one
						// entry A with {"Open", "Locked"}, so it is switched once per bind.
						data[gameObject] = (value = new HashSet<string>());
					}
					value.Add(stateObjectArrayPair.state);
				}
			}
		}
	}

	protected override void OnBind()
	{
		if (data == null)
		{
			BuildData();
		}
		object obj = Invoke(hostViewModel, stateProperty);
		// A null state leaves every object's active state as it was.
		if (obj != null)
		{
			string item = obj.ToString();
			foreach (KeyValuePair<GameObject, HashSet<string>> datum in data)
			{
				if (!(datum.Key == null))
				{
					// Unlike a substring test, this needs the exact state string as listed.
					datum.Key.SetActive(datum.Value.Contains(item));
					if (!datum.Value.Contains(item))
					{
						continue;
					}
					UIPanel uIPanel = null;
					// The walk starts at the object itself and climbs parents until a UIPanel is
					// found or the root is passed.
					for (Transform transform = datum.Key.transform; transform != null && uIPanel == null; transform = transform.parent)
					{
						uIPanel = transform.gameObject.GetComponent<UIPanel>();
					}
					if (uIPanel != null && uIPanel.gameObject.activeInHierarchy)
					{
						uIPanel.Refresh();
					}
				}
			}
			UIGrid uIGrid = null;
			for (Transform transform2 = base.gameObject.transform; transform2 != null && uIGrid == null; transform2 = transform2.parent)
			{
				uIGrid = transform2.gameObject.GetComponent<UIGrid>();
			}
			// An inactive grid is skipped, so its layout is not updated by this bind.
			if (uIGrid != null && uIGrid.gameObject.activeInHierarchy)
			{
				uIGrid.Reposition();
			}
		}
	}
}
