/*
 * View model for the create/edit alliance tab. RefreshContents fills local state (locale, minimum
 * level, privacy, banner, name and description inputs) from the current alliance, or from defaults
 * when there is none. The button handlers then change that state and raise property changes for
 * bound widgets. OnCreateClicked or OnSaveClicked finally passes the state to the parent view
 * model; save needs an existing alliance and also logs which fields changed.
 */
using Legacy.Wellezo.Dravalin.GuildsModelV2;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BeachClubCreateContents : BeachClubBaseContents
{	
	// Create Alliance fields
	[SerializeField] protected UIInput nameInput;
	[SerializeField] protected UIInput descriptionInput;
	
	private bool _isPublic = true;
	private int _minimumLevel = 0;
	/// <summary>
	/// Display name shown in the UI; _locale holds the matching translation-table key and is what
	/// gets sent on create or save.
	/// </summary>
	private string _language = "English";
	private string _locale = string.Empty;
	private string _flagSpriteName = "alliancesFlag_01_maxi";
	private bool _creating = false;
	/// <summary>
	/// Setting names for the level needed to create a club; dynamicCreateLevelGateSetting picks the
	/// EGO one when that mode is on.
	/// </summary>
	public const string CREATE_LEVEL_GATE_SETTING = "BeachClubMinCreateLevel";
	public const string EGO_CREATE_LEVEL_GATE_SETTING = "BeachClubEgoMinCreateLevel";
	
	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		
		RefreshContents();
	}

	public override void RefreshContents()
	{
		AllianceInfo currentAlliance = AllianceManager.CurrentAlliance;
		
		// Zloc management..
		// Determine language and locale settings
		ZLocManager zLocMgr = ZLocManager.Instance;
		
		if (zLocMgr != null)
		{
			// Use existing _locale if alliance's language is known
			if (currentAlliance != null && ZLocManager._languageLocaleTranslation.ContainsKey(currentAlliance.Language))
			{
				_locale = currentAlliance.Language;
			}
		
			// Use local manager if not set yet; 
			if (_locale == string.Empty)
			{
				_locale = zLocMgr.Locale;
			}
			
			// Set the displayed language
			if (ZLocManager._languageLocaleTranslation.ContainsKey(_locale))
			{
				_language = ZLocManager._languageLocaleTranslation[_locale];
			}
		}
		
		
		// If in alliance, use the alliance's current level requirement
		_minimumLevel = (currentAlliance != null ? (int)currentAlliance.LevelRequirement : AllianceManager.AllianceEligibilityLevel);
		// Only a CLOSED invite status maps to private; any other status, or no alliance, means
		// public.
		_isPublic = (currentAlliance != null && currentAlliance.InviteStatus == GuildInviteStatus.CLOSED ? false : true);
		_flagSpriteName = (currentAlliance != null ? currentAlliance.BannerIcon : "alliancesFlag_01_maxi");

		// Sync the input fields
		nameInput.value = (currentAlliance != null ? currentAlliance.Name : string.Empty);
		// Name and description are set straight on the inputs; the other state reaches the UI
		// through the notification below.
		nameInput.enabled = (currentAlliance == null); // Can't edit the name once you are in an alliance.
		descriptionInput.value = (currentAlliance != null ? currentAlliance.Description : string.Empty);

		NotifyAllPropertiesChanged();
	}
	
	public bool IsInAlliance
	{
		get { return AllianceManager.CurrentAlliance != null; }
	}
	
	public string PrivacyType
	{
		get { return _isPublic ? "AllianceManager_CreateTab_Public" : "AllianceManager_CreateTab_Private"; }
	}
	
	public void OnMinimumLevelDecreaseButtonClicked()
	{
		// Clamped at the eligibility floor: with a floor of 10 and a value of 10, the value drops
		// to 9 and Max brings it back to 10.
		_minimumLevel--;
		_minimumLevel = Mathf.Max(_minimumLevel, AllianceManager.AllianceEligibilityLevel);
		
		NotifyPropertyChanged("MinimumLevel");
		NotifyPropertyChanged("MinimumLevelDecreaseEnabled");
		NotifyPropertyChanged("MinimumLevelIncreaseEnabled");
	}
	
	public void OnMinimumLevelIncreaseButtonClicked()
	{
		_minimumLevel++;
		// Capped at the player's own level: at level 25 with a value of 25, the value rises to 26
		// and Min returns it to 25.
		_minimumLevel = Mathf.Min(_minimumLevel, SVLevelManager.Instance.Level);
		
		NotifyPropertyChanged("MinimumLevel");
		NotifyPropertyChanged("MinimumLevelDecreaseEnabled");
		NotifyPropertyChanged("MinimumLevelIncreaseEnabled");
	}
	
	public string MinimumLevel
	{
		get { return WellezoConvert.ToStringInvariant(_minimumLevel); }
	}

	public void OnLanguageIndexDecreaseButtonClicked()
	{
		// Cycling follows the translation table's enumeration order, rebuilt into an array on each
		// click.
		KeyValuePair<string, string>[] all_langs = ZLocManager._languageLocaleTranslation.ToArray();
		
		if (all_langs == null || all_langs.Length < 1)
		{
			return;
		}
		
		// If the current language is not found, index 0 is assumed, so decrease jumps to the last
		// entry and increase moves to the second.
		int _cur_index = 0;
		for (int i = 0; i < all_langs.Length; i++)
		{
			if (_language == all_langs[i].Value)
			{
				_cur_index = i;
				break;
			}
		}
		
		// Wraps around, so the first entry steps back to the last.
		KeyValuePair<string, string> _nextIndex = (_cur_index == 0 ? all_langs[all_langs.Length - 1] : all_langs[_cur_index - 1]);
		_locale = _nextIndex.Key;
		_language = _nextIndex.Value;
		
		NotifyPropertyChanged("Language");
	}
	
	public void OnLanguageIndexIncreaseButtonClicked()
	{
		KeyValuePair<string, string>[] all_langs = ZLocManager._languageLocaleTranslation.ToArray();
		
		if (all_langs == null || all_langs.Length < 1)
		{
			return;
		}
		
		int _cur_index = 0;
		for (int i = 0; i < all_langs.Length; i++)
		{
			if (_language == all_langs[i].Value)
			{
				_cur_index = i;
				break;
			}
		}
		
		// Wraps from last to first; with a single entry, the selection stays on that entry.
		KeyValuePair<string, string> _nextIndex = (_cur_index == all_langs.Length - 1 ? all_langs[0] : all_langs[_cur_index + 1]);
		_locale = _nextIndex.Key;
		_language = _nextIndex.Value;
		
		NotifyPropertyChanged("Language");
	}
	
	public string Language
	{
		get { return _language; }
	}

	public void OnPrivacyToggle()
	{
		// Only the label is refreshed here; create and save send the inverse of this flag as the
		// private setting.
		_isPublic = !_isPublic;
		
		NotifyPropertyChanged("PrivacyType");
	}

	public void OnChangeClicked()
	{
		BeachClubSelectFlagDialog  selectFlag = SVUIManager.Instance.OpenCustomDialog<BeachClubSelectFlagDialog>();
		if (selectFlag != null)
		{
			selectFlag.Initialize(this, null);
		}
	}
	
	/// <summary>
	/// Stores a chosen banner name and refreshes the bound flag icon.
	/// </summary>
	public void OnSetGuildIcon(string iconName)
	{
		_flagSpriteName = iconName;
		
		NotifyPropertyChanged("FlagIconName");
	}
	
	static public ProtoSetting dynamicCreateLevelGateSetting
	{
		get
		{
			// Unity's bool check on the manager guards a missing or destroyed instance before EGO
			// mode is queried.
			return (SVLevelManager.Instance && SVLevelManager.Instance.isEGOon())
					? SVProtoDatabase.GetSetting(EGO_CREATE_LEVEL_GATE_SETTING)
					: SVProtoDatabase.GetSetting(CREATE_LEVEL_GATE_SETTING);
		}
	}

	public bool IsCreatingGuild
	{
		get { return _creating; }
	}
	
	public string FlagIconName
	{
		get { return _flagSpriteName; }
	}
	
	public bool CanCreateClub
	{
		get
		{
			// The setting's value is converted to int, with a fallback to the eligibility level
			// when the setting is absent. For example, a gate of 15 and a player level of 14 gives
			// false.
			int reqLevel = (dynamicCreateLevelGateSetting != null ? (int)dynamicCreateLevelGateSetting : AllianceManager.AllianceEligibilityLevel);
			return SVLevelManager.Instance.Level >= reqLevel;
		}
	}
	
	public string CreateClubLockedText
	{
		get { return Legacy.Wellezo.Dravalin.ZLocalization.ZLoc.T2("Dialogs", "AllianceManager_CreateTab_Locked", new object[] { "level", (dynamicCreateLevelGateSetting != null ? (int)dynamicCreateLevelGateSetting : AllianceManager.AllianceEligibilityLevel) }); }
	}
	
	public string AllianceCreationCost
	{
		get { return WellezoConvert.ToStringInvariant(AllianceManager.AllianceCreationCost); }
	}
	
	public bool MinimumLevelDecreaseEnabled
	{
		get { return _minimumLevel > AllianceManager.AllianceEligibilityLevel; }
	}
	
	public bool MinimumLevelIncreaseEnabled
	{
		get { return _minimumLevel < SVLevelManager.Instance.Level; }
	}
	
	public bool CreateEnabled
	{
		get
		{
			// Only a non-empty name is required; OnCreateInputChanged re-raises this so the button
			// follows typing.
			bool validName = nameInput != null && !string.IsNullOrEmpty(nameInput.value);
			return validName;
		}
	}
	
	public void OnCreateClicked()
	{
		// The locale key, not the display language, is sent, and privacy is passed as the inverse
		// of _isPublic.
		_parentViewModel.CreateAlliance(nameInput.value, descriptionInput.value, _flagSpriteName, _minimumLevel, _locale, !_isPublic);
	}

	public void OnSaveClicked()
	{
		// Builds a list of the edited fields for the metric, compared against the saved alliance
		// before the edit request.
		string changedMetricString = string.Empty;

		// Every comparison dereferences CurrentAlliance, so save is only valid while the player is
		// in an alliance.
		if (AllianceManager.CurrentAlliance.Description != descriptionInput.value)
		{
			changedMetricString += "Description";
		}	
		if (AllianceManager.CurrentAlliance.BannerIcon != _flagSpriteName)
		{
			// Each field after Description is added with a leading comma, so changing only banner
			// and language gives ", BannerIcon, Language".
			changedMetricString += ", BannerIcon";
		}	
		if (AllianceManager.CurrentAlliance.LevelRequirement != _minimumLevel)
		{
			changedMetricString += ", LevelRequirement";
		}		
		if (AllianceManager.CurrentAlliance.Language != _locale)
		{
			changedMetricString += ", Language";
		}			
		// Compares the raw enum value, with 0 for public and 1 for private.
		if ((int)AllianceManager.CurrentAlliance.InviteStatus != (_isPublic ? 0 : 1))
		{
			changedMetricString += ", InviteStatus";
		}				
		
		StatManager.Instance.TrackCount("game_actions", "beach_club", "manage_co-op", "edit", AllianceManager.CurrentAlliance.Id, changedMetricString);
		// The name is not sent, since it cannot be edited once the alliance exists.
		_parentViewModel.EditAllianceInfo(descriptionInput.value, _flagSpriteName, _minimumLevel, _locale, !_isPublic);
	}
	
	public void OnCreateInputChanged()
	{
		NotifyPropertyChanged("CreateEnabled");
	}
}
