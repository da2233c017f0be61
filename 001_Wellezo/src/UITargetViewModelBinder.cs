/*
 * ViewModelBinder whose view model is the inspector-set TargetViewModel, assigned in Awake.
 */
using UnityEngine;

public class UITargetViewModelBinder : ViewModelBinder
{
	public ViewModelBase TargetViewModel;

	protected override void Awake()
	{
		base.Awake();
		_viewModel = TargetViewModel;
	}
}
