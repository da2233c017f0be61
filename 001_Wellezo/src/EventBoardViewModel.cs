using UnityEngine;

/// <summary>
/// The event board's dialog: a cell (a copy of eventCellPrefab under eventGrid, an
/// EventV2_ContextViewModel) for each timed event active for the player that has a main dialog;
/// the cell's button opens that dialog.
/// </summary>
public class EventBoardViewModel : ViewModelBase
{
	public UIGrid eventGrid;
	public GameObject eventCellPrefab;

	private int _eventCount;

	private void Start()
	{
		Initialize();
		if (StateMachineInitializer.Instance == null || eventGrid == null || eventCellPrefab == null)
		{
			return;
		}
		foreach (StateMachineManager manager in StateMachineInitializer.Instance.AllMachines.Values)
		{
			IEventTypeV2Context context = manager.Context as IEventTypeV2Context;
			if (context != null && manager.IsActiveForMe() && !string.IsNullOrEmpty(context.ProtoEventV2.GemDialog))
			{
				NGUITools.AddChild(eventGrid.gameObject, eventCellPrefab).GetComponent<EventV2_ContextViewModel>().Initialize(this, context);
				_eventCount++;
			}
		}
		eventGrid.Reposition();
		NotifyPropertyChanged("hasActiveEvents");
	}

	public bool hasActiveEvents
	{
		get { return _eventCount > 0; }
	}
}
