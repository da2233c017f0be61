/*
 * Holds the filter values for a beach club search and passes them to the parent
 * BeachClubJoinContents when Search is clicked. Each increase/decrease handler changes one private
 * field, clamps or wraps it, and notifies the bound string property plus any button-enabled flags
 * that depend on it. Member counts stay within 1 ≤ minimum ≤ maximum ≤ MaximumMembersPerAlliance.
 * Average WRR moves in steps of 500 between 0 and 50000, average level and language wrap around
 * through an "Any" value, and privacy toggles between on and off.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

using Legacy.Wellezo.Dravalin.ZLocalization; 


public class BeachClubSearchFiltersDialog : ViewModelBase
{
	#region Serialized Fields
	[SerializeField] protected UIInput searchInput; ///< allows the user to type text
	#endregion

	#region Private State

	int _minMembers;
	int _maxMembers;
	int _avgLevel;
	int _avgWRR;
	string _language;
	string _locale;
	bool _isPublic;
	
	/// <summary>
	/// A null locale and a null language mean no language filter; the Language property shows the
	/// localized Any text for this state.
	/// </summary>
	KeyValuePair<string, string> _anyLanguage = new KeyValuePair<string, string>(null, null);

	/// <summary>
	/// WRR step size and upper limit; starting from 0, the value stays on multiples of 500.
	/// </summary>
	const int _avgWRRDelta = 500;
	const int _maxWRRSearch = 50000;

	private const string kDefaultSearchBarTextKey = "AllianceManager_Filters_Search";
	private const string kAnyKey = "AllianceManager_Generic_Any";

	#region ViewModel parents
	BeachClubJoinContents _parentViewModel;
	#endregion

	#endregion

	#region ViewModel callbacks
	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);

		// pass ui container
		_parentViewModel = parent as BeachClubJoinContents;
		if(_parentViewModel == null)
		{
			CloseDialog();
		}

		// Level and WRR are not reset here; on a fresh dialog they are 0, which displays as Any
		// and 0.
		_minMembers = 1;
		_maxMembers = 20;
		_isPublic = true;

		//Localized the text in the input search bar
		if(searchInput != null)
		{
			searchInput.defaultText = ZLoc.T2("Dialogs",kDefaultSearchBarTextKey);
		}
		
		NotifyAllPropertiesChanged();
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

	#region Editor Button Handlers and decrease buttons enabled/disabled logic
	/// <summary>
	/// Min and max bound each other, so changing either can enable or disable all four member
	/// buttons.
	/// </summary>
	void UpdateMemberButtonProperties()
	{
		NotifyPropertyChanged("MinMemberDecreaseEnabled");
		NotifyPropertyChanged("MinMemberIncreaseEnabled");
		NotifyPropertyChanged("MaxMemberDecreaseEnabled");
		NotifyPropertyChanged("MaxMemberIncreaseEnabled");
	}

	#region Minimum Members Handlers
	public void OnMinimumMembersDecreaseButtonClicked()
	{
		this._minMembers--;
		this._minMembers = Mathf.Max(this._minMembers, 1);
		NotifyPropertyChanged("MinimumMembers");

		UpdateMemberButtonProperties();
	}

	public void OnMinimumMembersIncreaseButtonClicked()
	{
		this._minMembers++;
		// Capped at the current maximum; for example, min 20 with max 20 stays at 20.
		this._minMembers = Mathf.Min(this._minMembers, _maxMembers);
		NotifyPropertyChanged("MinimumMembers");
		
		UpdateMemberButtonProperties();
	}
	#endregion
	
	#region Maximum Members Handlers
	public void OnMaximumMembersDecreaseButtonClicked()
	{
		this._maxMembers--;
		// Cannot drop below the current minimum.
		this._maxMembers = Mathf.Max(this._maxMembers, _minMembers);
		NotifyPropertyChanged("MaximumMembers");
		
		UpdateMemberButtonProperties();
	}
	
	public void OnMaximumMembersIncreaseButtonClicked()
	{
		this._maxMembers++;
		this._maxMembers = Mathf.Min(this._maxMembers, AllianceManager.MaximumMembersPerAlliance);
		NotifyPropertyChanged("MaximumMembers");
		
		UpdateMemberButtonProperties();
	}
	
	#endregion
	
	#region Average Level Handlers
	public void OnAverageLevelDecreaseButtonClicked()
	{
		this._avgLevel--;
		// Wraps around: stepping below 0 (Any) jumps to the highest level, and stepping above the
		// highest level returns to 0, shown as Any.
		if(_avgLevel < 0) {
			_avgLevel = SVLevelManager.GetMaxLevel();
		}
		NotifyPropertyChanged("AverageLevel");
	}
	
	public void OnAverageLevelIncreaseButtonClicked()
	{
		this._avgLevel++;
		if(_avgLevel > SVLevelManager.GetMaxLevel()) {
			_avgLevel = 0;
		}

		NotifyPropertyChanged("AverageLevel");
	}
	#endregion
	
	#region Average WRR Handlers
	public void OnAverageWRRDecreaseButtonClicked()
	{
		this._avgWRR -= _avgWRRDelta;
		this._avgWRR = Mathf.Max(this._avgWRR, 0);
		NotifyPropertyChanged("AverageWRR");
		NotifyPropertyChanged("AverageWRRIncreaseEnabled");
		NotifyPropertyChanged("AverageWRRDecreaseEnabled");
	}
	
	public void OnAverageWRRIncreaseButtonClicked()
	{
		this._avgWRR += _avgWRRDelta;
		this._avgWRR = Mathf.Min(this._avgWRR, _maxWRRSearch);
		NotifyPropertyChanged("AverageWRR");
		NotifyPropertyChanged("AverageWRRIncreaseEnabled");
		NotifyPropertyChanged("AverageWRRDecreaseEnabled");
	
	}
	#endregion
	
	#region Language Handlers
	public void OnLanguageIndexDecreaseButtonClicked()
	{
		// The cycle runs Any → first → … → last → Any, with each translation pair's key used as
		// the locale and its value as the language name. Decreasing from Any goes to the last
		// entry, and decreasing from the first entry goes back to Any. If the current language is
		// not found, curIndex stays 0 and it is treated as the first entry.
		KeyValuePair<string, string>[] translations = ZLocManager._languageLocaleTranslation.ToArray();
		if(translations == null || translations.Length < 1) {
			return;
		}

		KeyValuePair<string, string> previousLanguage;
		if(_language == null) {
			previousLanguage = translations[translations.Length - 1];
		}
		else {
			int curIndex = 0;
			for(int i = 0; i < translations.Length; i++) {
				if(_language == translations[i].Value) {
					curIndex = i;
					break;
				}
			}
			previousLanguage = (curIndex == 0) ? _anyLanguage : translations[curIndex - 1];
		}
		
		_locale = previousLanguage.Key;
		_language = previousLanguage.Value;

		NotifyPropertyChanged("Language");
	}
	
	public void OnLanguageIndexIncreaseButtonClicked()
	{
		// Mirrors the decrease handler: Any goes to the first entry, and the last entry goes back
		// to Any. For example, with three entries, index 1 → index 2 → Any.
		KeyValuePair<string, string>[] translations = ZLocManager._languageLocaleTranslation.ToArray();
		if(translations == null || translations.Length < 1) {
			return;
		}

		KeyValuePair<string, string> previousLanguage;
		if(_language == null) {
			previousLanguage = translations[0];
		}
		else {
			int curIndex = 0;
			for(int i = 0; i < translations.Length; i++) {
				if(_language == translations[i].Value) {
					curIndex = i;
					break;
				}
			}
			previousLanguage = (curIndex == translations.Length - 1) ? _anyLanguage : translations[curIndex + 1];
		}
		
		_locale = previousLanguage.Key;
		_language = previousLanguage.Value;

		NotifyPropertyChanged("Language");
	}
	#endregion
	
	#region Privacy Handlers
	public void OnPrivacyToggle()
	{
		this._isPublic = !this._isPublic;

		NotifyPropertyChanged("PrivacyType");
	}
	
	#endregion
	
	#region Search Handler
	public void OnSearchClicked()
	{
		// Without an input field the name filter is null; _locale is null while Any language is
		// selected.
		string searchName = null;
		if(searchInput != null)
		{
			searchName = searchInput.value;
		}
		
		// The dialog closes right after handing the filters to the parent.
		_parentViewModel.Search(searchName, _minMembers, _maxMembers, _avgLevel, _avgWRR, _locale, _isPublic);
		CloseDialog();
	}
	#endregion

	#region Binded Properties
	public string MinimumMembers
	{
		get
		{
			return WellezoConvert.ToStringInvariant(_minMembers);
		}
	}
	
	public string MaximumMembers
	{
		get
		{
			return WellezoConvert.ToStringInvariant(_maxMembers);
		}
	}

	public string AverageLevel
	{
		get
		{
			if(_avgLevel == 0)
				return ZLoc.T2("Dialogs", kAnyKey);

			return WellezoConvert.ToStringInvariant(_avgLevel);
		}
	}
	
	public string AverageWRR
	{
		get
		{
			return WellezoConvert.ToStringInvariant(_avgWRR);
		}
	}
	
	public string Language
	{
		get
		{
			if(_language == null)
				return ZLoc.T2("Dialogs", kAnyKey);

			return _language;
		}
	}

	public string PrivacyType
	{
		get
		{
			// Returns a localization key, not display text.
			return (_isPublic ? "AllianceManager_Filters_On" : "AllianceManager_Filters_Off");
		}
	}

	public bool MinMemberDecreaseEnabled
	{		
		get	
		{
			return this._minMembers > 1;
		}
	}

	public bool MinMemberIncreaseEnabled
	{		
		get	
		{
			return this._minMembers < this._maxMembers;
		}
	}

	public bool MaxMemberDecreaseEnabled
	{		
		get	
		{
			return this._maxMembers > this._minMembers;
		}
	}

	public bool MaxMemberIncreaseEnabled
	{		
		get	
		{
			return this._maxMembers < AllianceManager.MaximumMembersPerAlliance;
		}
	}
	
	public bool AverageWRRDecreaseEnabled
	{
		get
		{
			return _avgWRR > 0;
		}
	}
	
	public bool AverageWRRIncreaseEnabled
	{
		get
		{
			return _avgWRR < _maxWRRSearch;
		}
	}
	#endregion
	#endregion

}
