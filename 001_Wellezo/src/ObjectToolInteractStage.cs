using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A board object (its SVDataScript shows its ProtoMill) that a tool is used on: its tool completes
/// it, which tells ObjectToolCompleteTap. ShowTool announces the tool and its cost (getToolCost),
/// which opens the tool through the object's MVToolInteractBinder.
/// </summary>
public class ObjectToolInteractStage : ViewModelBase, IToolInteractDelegate
{
	public static event Action<ProtoMill, int> ObjectToolCompleteTap;

	public string Tool;
	public int ToolCost;
	public int RecipeIndex;

	/// <summary>The tool used on the object and how many of it a use takes.</summary>
	public KeyValuePair<string, int> getToolCost
	{
		get { return new KeyValuePair<string, int>(Tool, ToolCost); }
	}

	/// <summary>Takes out the object's tool: its binder opens it over the object.</summary>
	public void ShowTool()
	{
		if (!IsInitialized)
		{
			Initialize();
			return;
		}
		NotifyPropertyChanged("getToolCost");
	}

	public bool OnInteract(string tool)
	{
		SVDataScript script = GetComponent<SVDataScript>();
		if (tool != Tool || script == null || !(script.Data is ProtoMill))
		{
			return false;
		}
		if (ObjectToolCompleteTap != null)
		{
			ObjectToolCompleteTap((ProtoMill)script.Data, RecipeIndex);
		}
		return true;
	}
}
