using UnityEngine;

/// <summary>
/// Names the view model that the binders at and below it bind to: by default the nearest view
/// model at or above it.
/// </summary>
public class ViewModelBinder : MonoBehaviour
{
	protected ViewModelBase _viewModel;

	public ViewModelBase ViewModel
	{
		get { return _viewModel; }
	}

	protected virtual void Awake()
	{
		_viewModel = GetComponentInParent<ViewModelBase>();
	}
}
