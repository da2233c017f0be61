using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Legacy.Wellezo.Dravalin.GuildsV2;

/// <summary>
/// The club dialog's join panel: the clubs it lists, by default or as the results of a search.
/// By default it lists the clubs recommended for the player, best match first, then the other
/// clubs; a search from the search filters dialog lists the clubs that match. Each club is a cell
/// of the grid, whose tap shows the club with its join button.
/// </summary>
public class BeachClubJoinContents : BeachClubBaseContents, ISVStreamingScrollPanel
{
	public enum ViewState
	{
		Default,
		ViewResults
	}

	/// <summary>How many clubs the panel lists at most.</summary>
	private const int kMaxListedClubs = 50;

	private static ViewState s_currentState = ViewState.Default;

	[SerializeField] protected SVStreamingScrollPanelDataManager streamingDataManager;

	private List<AllianceInfo> _clubs;

	/// <summary>Whether the panel lists the default clubs or a search's results.</summary>
	public ViewState CurrentState
	{
		get { return s_currentState; }
		private set
		{
			s_currentState = value;
			NotifyPropertyChanged("CurrentState");
		}
	}

	/// <summary>The state of the join panel, which the club view goes back to.</summary>
	public static ViewState GetCurrentState()
	{
		return s_currentState;
	}

	/// <summary>The clubs listed.</summary>
	public AllianceInfo[] Clubs
	{
		get { return _clubs == null ? new AllianceInfo[0] : _clubs.ToArray(); }
	}

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize(parent, models);
		RefreshContents();
	}

	/// <summary>Lists the default clubs: the recommended ones first, then the others the player may see.</summary>
	public override void RefreshContents()
	{
		CurrentState = ViewState.Default;
		AllianceManager.RecommendedAlliances(kMaxListedClubs, delegate (bool success, List<AllianceInfo> recommended)
		{
			if (this == null || CurrentState != ViewState.Default)
			{
				return;
			}
			AllianceManager.BrowseByKnights("*", 0, kMaxListedClubs, delegate (CallbackArgs result, List<AllianceInfo> browsed)
			{
				if (this == null || CurrentState != ViewState.Default)
				{
					return;
				}
				var clubs = new List<AllianceInfo>(success ? recommended : new List<AllianceInfo>());
				if (browsed != null)
				{
					string ownId = AllianceManager.CurrentAlliance != null ? AllianceManager.CurrentAlliance.Id : null;
					clubs.AddRange(browsed.Where(b => b.Id != ownId && !clubs.Any(c => c.Id == b.Id)));
				}
				ShowClubs(clubs);
			});
		}, true);
	}

	/// <summary>Opens the search filters dialog over the panel.</summary>
	public void OnSearchButtonClicked()
	{
		BeachClubSearchFiltersDialog filters = SVUIManager.Instance.OpenCustomDialog<BeachClubSearchFiltersDialog>();
		if (filters != null)
		{
			filters.Initialize(this, null);
		}
	}

	/// <summary>Lists the clubs that match the search filters dialog's name and filters.</summary>
	public void Search(string name, int minMembers, int maxMembers, int averageLevel, int averageWRR, string locale, bool isPublic)
	{
		CurrentState = ViewState.ViewResults;
		AllianceManager.SearchAlliances(name, minMembers, maxMembers, averageLevel, averageWRR, locale, isPublic, 0, kMaxListedClubs, delegate (CallbackArgs result, List<AllianceInfo> found)
		{
			if (this == null || _parentViewModel.HandleFatalError(result))
			{
				return;
			}
			ShowClubs(found ?? new List<AllianceInfo>());
		});
	}

	private void ShowClubs(List<AllianceInfo> clubs)
	{
		_clubs = clubs;
		NotifyPropertyChanged("Clubs");
		if (streamingDataManager != null)
		{
			streamingDataManager.Reset(true);
		}
	}

	public void PerformFetch(int fetchOffset, int fetchLimit, SVStreamingScrollPanelDataManager.FetchDataCallback callback)
	{
		if (_clubs != null && callback != null)
		{
			callback(fetchOffset, fetchLimit, _clubs.Cast<object>().ToList().GetRangeSafe(fetchOffset, fetchLimit));
		}
	}

	public void PopulateCell(GameObject cell, object data)
	{
		BeachClubInfoCell clubCell = cell.GetComponent<BeachClubInfoCell>();
		if (clubCell != null)
		{
			clubCell.Initialize(this, (AllianceInfo)data);
		}
	}
}
