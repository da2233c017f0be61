/*
 * Lets the player pick a club flag from a grid. The dialog builds indices 1–24 for the grid cells.
 * Each cell stores its index and reports a click by setting the dialog's SelectedIndex and asking
 * the dialog to refresh every cell's IsSelected. ChooseIndex turns the selection into a flag icon
 * name and passes it to the parent BeachClubCreateContents.
 */
using UnityEngine;

#region ~ SelectFlag Cell
public class BeachClubSelectFlagCell : ViewModelBase
{
	BeachClubSelectFlagDialog _parentViewModel;
	/// <summary>
	/// Stays -1 until an int model is given.
	/// </summary>
	int _index = -1;
	
	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);

		// input model: index
		if(models != null && models.Length > 0)
		{
			if(models[0] is int)
			{
				_index = (int)models[0];
			}
		}
		
		_parentViewModel = parent as BeachClubSelectFlagDialog;
	}

	public void OnIconClicked()
	{
		if(_parentViewModel != null)
		{
			_parentViewModel.SelectedIndex = _index;
			_parentViewModel.NotifyChildrenSelectedFlagChanged();
		}
	}
	
	#region Binded Properties
	public string GetFlagIcon
	{
		get
		{
			// Pads the index to two digits; for example, index 7 gives alliancesFlag_07_maxi.
			return "alliancesFlag_" + string.Format("{0:00}", _index) + "_maxi";
		}
	}

	public bool IsSelected
	{
		get
		{
			return _parentViewModel != null && _parentViewModel.SelectedIndex == _index;
		}
	}
	
	#endregion
}
#endregion

#region ~ SelectFlag Dialog
public class BeachClubSelectFlagDialog : ViewModelBase
{
	BeachClubCreateContents _parentViewModel;
	const int kNumFlags = 24;

	#region Serialized Fields
	#endregion
	
	#region Private State
	int _selectedIndex;
	#endregion
	
	#region Public State
	public int SelectedIndex
	{
		get { return this._selectedIndex; }
		set { this._selectedIndex = value; }
	}
	#endregion
	
	#region ViewModel callbacks
	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		
		// pass ui container
		_parentViewModel = parent as BeachClubCreateContents;
		if(_parentViewModel == null)
		{
			CloseDialog();
			return;
		}
		
		// Preselects the current icon by reading the two digits after the 14-character
		// alliancesFlag_ prefix; for example, alliancesFlag_07_maxi gives 7. If parsing fails,
		// TryParse leaves the index at 0.
		if (!string.IsNullOrEmpty(_parentViewModel.FlagIconName) && _parentViewModel.FlagIconName.Length > 16)
		{
			int.TryParse(_parentViewModel.FlagIconName.Substring(14,2),out _selectedIndex);
		}

		indices = new int[kNumFlags];
		for(int i=0; i< kNumFlags; i++)
		{
			indices[i] = i+1;
		}
	}
	
	void CloseDialog()
	{
		SVDialog dialog = GetComponent<SVDialog>();
		if(dialog != null)
		{
			dialog.CloseDialog(closePanel:false);
		}
	}
	#endregion

	public void NotifyChildrenSelectedFlagChanged()
	{
		// Passing true includes inactive cells, so hidden ones are refreshed too.
		BeachClubSelectFlagCell[] flags = GetComponentsInChildren<BeachClubSelectFlagCell>(true);
		if(flags != null && flags.Length > 0)
		{
			for(int i=0; i<flags.Length; i++)
			{
				flags[i].NotifyPropertyChanged("IsSelected");
			}
		}
	}

	public void ChooseIndex()
	{
		// Builds the name in the same format the cells display; the index is 0 if nothing was
		// preselected or clicked.
		_parentViewModel.OnSetGuildIcon("alliancesFlag_" + string.Format("{0:00}", _selectedIndex) + "_maxi");
		CloseDialog();
	}
	
	#region Binded Properties
	int[] indices;
	public int[] GetIconIndices
	{
		get
		{
			return indices;
		}
	}
	#endregion
}
#endregion
