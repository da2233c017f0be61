using System.Collections;
using System.Collections.Generic;
using Legacy.Wellezo.Dravalin.GuildsModelV2;
using Legacy.Wellezo.Dravalin.ZLocalization;
using Legacy.Wellezo.Dravalin.ZMiniJSON;
using UnityEngine;

/// <summary>
/// Lists featured clubs for the club screens and highlights the club of the moment. During the
/// tutorial it shows sample clubs loaded from a local asset and never fetches from the server.
/// </summary>
public class BeachClubFeaturedContents : BeachClubBaseContents 
{
	public enum ViewState
	{
		Default,
		Searching,
		ViewResults,
	}

	public BeachClubInfoCell  featuredMomentPrefab;				// The prefab used for the club of the moment (featured) cell

	[SerializeField] protected GameObject clubOfTheMomentAnchor;//  A place to parent the club of the moment

	[SerializeField]
	protected UIScrollView ScrollView;	// A scrollview, temporary until dragging on an empty spot of the table moves the talbe.

	private int _numFeaturedClubs = 20;//How many clubs we want to display in the list

	List<AllianceInfo> 	_featuredClubs;				//The list of featured clubs
	List<AllianceInfo> 	_featuredFTUEClubs;			//The list of featured clubs
	bool 				_fetchingFeatured = false;	//Keeping track of if we're fetching featured clubs

	string				clubIdFeaturedAtTheMoment;	//Keep track of the clubId featured at the moment

	ViewState 	_currentState;						//Keeping track of what we are currently looking at

	private const string PERF_TRACK_FEATURED = "BeachClub_Featured";

	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		base.Initialize (parent, models);

		// The tutorial path fills the sample list first. The call to RefreshContents below then
		// returns early because the same flag is still set.
		if (AllianceManager.showFTUEAlliance)
		{
			_currentState = ViewState.Searching;

			_featuredFTUEClubs = new List<AllianceInfo>(5);
			CreateFeaturedFtueClubs();

			NotifyPropertyChanged("FeaturedClubs");
			UpdateFeaturedAtTheMoment();

			// These assignments to the state field skip the CurrentState setter, so no
			// "CurrentState" change notification is raised on this path.
			_currentState = ViewState.ViewResults;

			_parentViewModel.StartCoroutine(DelayedResetPosition());
		}

		// Created even in the tutorial, so the FeaturedClubs getter never reads a null list when
		// it falls back to this one.
		_featuredClubs = new List<AllianceInfo>(_numFeaturedClubs);
		RefreshContents();                                                                  // Init search
	}

	public override void RefreshContents () 
	{
		if (AllianceManager.showFTUEAlliance)
			return; // don't refresh contents if playing FTUE
			
		_currentState = ViewState.Default;
		UpdateFeaturedClubs();
	}

	private void UpdateFeaturedClubs()
	{
		// The list is cleared before the busy check, so a refresh during a fetch empties the list.
		// The pending callback then refills it.
		_featuredClubs.Clear();

		// Guards against overlapping requests. A second call while a fetch is pending does not
		// start another one, and its callback is not duplicated.
		if (!_fetchingFeatured) 
		{
			_fetchingFeatured = true;
			CurrentState = ViewState.Searching;

			StatManager.Instance.InitTrackPerf(PERF_TRACK_FEATURED);

			AllianceManager.FeaturedAlliances((_numFeaturedClubs),(resulted, alliances) => {
				if (resulted) {
					_featuredClubs.AddRange(alliances);
					NotifyPropertyChanged("FeaturedClubs");
				}

				// Runs even when the fetch fails, so the club of the moment updates from whatever
				// AllianceManager already holds.
				UpdateFeaturedAtTheMoment();

				CurrentState = ViewState.ViewResults;
				// Cleared only inside the callback. If the callback never fires, later refreshes
				// never fetch again.
				_fetchingFeatured = false;

				StatManager.Instance.CompleteTrackPerf(PERF_TRACK_FEATURED);

				_parentViewModel.StartCoroutine(DelayedResetPosition());
			});
		}
	}

	/// <summary>
	/// Builds tutorial clubs from the "data.matches" entries of a JSON asset. Entries missing
	/// "guild" or "members" are skipped, and a missing asset leaves the list empty.
	/// </summary>
	private void CreateFeaturedFtueClubs()
	{
		_featuredFTUEClubs.Clear();

		TextAsset asset = SVAssetManager.Load<TextAsset>("DummyData/guildDummyData");
		Dictionary<string, object> dataDictionary = null;

		if (asset != null) 
		{
			dataDictionary = Json.Deserialize(asset.ToString()) as Dictionary<string, object>;
		}

		object data;

		if (dataDictionary != null && dataDictionary.TryGetValue("data", out data)) 
		{
			List<FullGuildDataModel> list = new List<FullGuildDataModel>();
			var dataDictionary2 = data as Dictionary<string, object>;
			if (dataDictionary2 != null && dataDictionary2.ContainsKey("matches")) 
			{
				List<object> guilds = dataDictionary2["matches"] as List<object>;
				if (guilds != null)
				{
					foreach (object guildAndMembersData in guilds) 
					{
						var match = guildAndMembersData as Dictionary<string, object>;
						if (match != null && match.ContainsKey("guild") && match.ContainsKey("members")) 
						{
							object guildData = match["guild"];
							object membersData = match["members"];
							var gdm = new GuildDataModel();
							gdm.LoadJson(guildData);
							var mdm = new GuildMembersDataModel();
							mdm.LoadJson(membersData);
							var fgdm = new FullGuildDataModel();
							fgdm.Guild = gdm;
							fgdm.Members = mdm;
							list.Add(fgdm);
						}
					}
				}
			}
			
			foreach (FullGuildDataModel info in list) 
			{
				AllianceInfo alliance_info = new AllianceInfo(info);

				_featuredFTUEClubs.Add(alliance_info);

				// Use the first featured club for the club of the moment
				if (AllianceManager.GuildOfTheMoment == null)
				{
					AllianceManager.GuildOfTheMoment = alliance_info.GetGuildDataModel();
				}
			}
		}
	}
	
	#region featured_at_the_moment

	//Update the UI with the featured at the moment info
	private void UpdateFeaturedAtTheMoment()
	{
		// If the clubIdFeaturedAtTheMoment is same as the AllianceManager.GuildOfTheMoment, we don't need to drow a other cell.
		if (AllianceManager.GuildOfTheMoment != null && clubIdFeaturedAtTheMoment != AllianceManager.GuildOfTheMoment.GuildId && clubOfTheMomentAnchor != null)
		{
			clubIdFeaturedAtTheMoment = AllianceManager.GuildOfTheMoment.GuildId;

			// A new cell is created each time the id changes. Cells made earlier under the anchor
			// are not removed here.
			BeachClubInfoCell clubOfTheMomentCell = SVUIManager.Instance.CreateUIElement<BeachClubInfoCell>(featuredMomentPrefab.gameObject);
			clubOfTheMomentCell.Initialize(this, new AllianceInfo(AllianceManager.GuildOfTheMoment));
			clubOfTheMomentCell.transform.parent = clubOfTheMomentAnchor.transform;
			clubOfTheMomentCell.transform.localPosition = featuredMomentPrefab.transform.localPosition;
			clubOfTheMomentCell.transform.localScale = featuredMomentPrefab.transform.localScale;
		}
	}

    private IEnumerator DelayedResetPosition()
    {
        // Waits until the end of the frame so the table has laid out the new cells before the
        // scroll view resets its position.
        yield return new WaitForEndOfFrame();
        if (ScrollView != null)
        {
            ScrollView.ResetPosition();
        }
    }
	#endregion
	
	public override void ViewClubInfo(AllianceInfo alliance)
	{
		StatManager.Instance.TrackCount("game_actions", "beach_club", "featured_co-op", "select", alliance.Id);
		
		base.ViewClubInfo(alliance);
	}
	
	public AllianceInfo[] FeaturedClubs
	{
		get 
		{ 
			// The tutorial list is used only while the tutorial flag is on and that list exists.
			// Each read returns a fresh array copy.
			if (AllianceManager.showFTUEAlliance && _featuredFTUEClubs != null)
			{
				return _featuredFTUEClubs.ToArray(); 
			}
			
			return _featuredClubs.ToArray(); 
		}
	}

	public ViewState CurrentState
	{
		get { return _currentState; }
		private set
		{
			if (_currentState != value)
			{
				_currentState = value;
				NotifyPropertyChanged("CurrentState");
			}
		}
	}
}
