using System.ComponentModel;

/// <summary>
/// A crop field's stage: a mill stage that announces its CurrentState (empty, growing, ready) as it
/// changes, and binds the crop-state switch under it, which shows the state's model.
/// </summary>
public class GenericCropStage : MillStage, INotifyPropertyChanged
{
	private CropStateSwitchBinder[] _binders = new CropStateSwitchBinder[0];

	public event PropertyChangedEventHandler PropertyChanged;

	public GenericCropState CurrentState
	{
		get
		{
			switch (_currentState)
			{
				case MillStageState.Active: return GenericCropState.Growing;
				case MillStageState.Done: return GenericCropState.Ready;
				default: return GenericCropState.Empty;
			}
		}
	}

	protected override void Start()
	{
		base.Start();
		_binders = GetComponentsInChildren<CropStateSwitchBinder>();
		foreach (CropStateSwitchBinder binder in _binders)
		{
			binder.BindCropStage(this);
		}
	}

	private void OnDestroy()
	{
		foreach (CropStateSwitchBinder binder in _binders)
		{
			if (binder != null)
			{
				binder.UnBindCropStage(this);
			}
		}
	}

	protected override void OnStateChanged()
	{
		if (PropertyChanged != null)
		{
			PropertyChanged(this, new PropertyChangedEventArgs("CurrentState"));
		}
	}
}
