using System.ComponentModel;

/// <summary>
/// A crop field's stage: a mill stage whose CurrentState is Idle while empty, then Seeded, Growing_01
/// and Growing_02 over thirds of its wait, and Grown once done. It announces CurrentState as it
/// changes, and binds the crop-state switch under it, which shows the state's model.
/// </summary>
public class GenericCropStage : MillStage, INotifyPropertyChanged
{
	private CropStateSwitchBinder[] _binders = new CropStateSwitchBinder[0];
	private GenericCropState _announced;

	public event PropertyChangedEventHandler PropertyChanged;

	public GenericCropState CurrentState
	{
		get
		{
			switch (_currentState)
			{
				case MillStageState.Active:
					return WaitProgress < 1f / 3f ? GenericCropState.Seeded : WaitProgress < 2f / 3f ? GenericCropState.Growing_01 : GenericCropState.Growing_02;
				case MillStageState.Done:
					return GenericCropState.Grown;
				default:
					return GenericCropState.Idle;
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

	protected override void Update()
	{
		base.Update();
		OnStateChanged();
	}

	/// <summary>Announces CurrentState when it is not the one last announced.</summary>
	protected override void OnStateChanged()
	{
		if (CurrentState != _announced)
		{
			_announced = CurrentState;
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs("CurrentState"));
			}
		}
	}
}
