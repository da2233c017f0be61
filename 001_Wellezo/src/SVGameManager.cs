using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GameServerStandIn;
using Legacy.Wellezo.Dravalin.ZMiniJSON;
using UnityEngine;

/// <summary>
/// The game's start, on the boot scene's GameObject. It loads the game data, reads the player's
/// save, adds the singleton managers, runs their startup initializers and then raises GameDidLoad.
/// It keeps the save ("user blob"): components register to be asked for their data on each save
/// and to be handed it back from the save that was read at start. It also raises the periodic
/// ticks that timers and checks run on.
/// </summary>
public class SVGameManager : MonoBehaviour
{
	public const string UserBlobFileName = "userblob";

	/// <summary>The timing that tracking gets of the game's load, from the start to GameDidLoad.</summary>
	public const string LoadPerfName = "game_load";

	private readonly List<Registration> _registrations = new List<Registration>();
	private Dictionary<string, object> _savedComponents = new Dictionary<string, object>();
	private SVBlobIO _userBlob;
	private bool _saveRequested;
	private float _nextSecondTick = 1f;
	private int _secondsTicked;

	private class Registration
	{
		public IUserBlobCallbacks2 Component;
		public string Key;
		public bool DontDestroy;
	}

	public static SVGameManager Instance { get; private set; }

	public static long PlayerID { get; private set; }

	public static string PlayerIDString
	{
		get { return PlayerID.ToString(CultureInfo.InvariantCulture); }
	}

	/// <summary>Whether the farm shown is a neighbour's.</summary>
	public static bool VisitMode { get; private set; }

	public static bool VisitModeLoading { get; private set; }

	public static event Action<bool> VisitModeChanging;

	/// <summary>Raised after a save has reached the storage server.</summary>
	public event Action CloudSyncUploadedSuccessfully;

	/// <summary>Whether every startup initializer has run.</summary>
	public bool GameLoaded { get; private set; }

	/// <summary>The save file this game reads and writes.</summary>
	public SVBlobIO UserBlob { get { return _userBlob; } }

	/// <summary>The server the game connects to at start.</summary>
	public GameServer Server { get; private set; }

	private void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
		Server = GameServer.Current ?? (GameServer.Current = new GameServer());
		Legacy.Wellezo.Dravalin.WebService.SetRequestFactory(typeof(Wellezo.Core.Net.UnityWebRequestImplementation.UnityWebRequestWebRequest));
		SVProtoDatabase.LoadFromFile(SVProtoDatabase.DataFilePath);
		ReadUserBlob();
		RegisterComponentForUserBlob(new FeatureTOS.TOSDialog.Acknowledgement(), "TOSDialog");

		gameObject.AddComponent<StatManager>().InitTrackPerf(LoadPerfName);
		gameObject.AddComponent<EosManager>();
		gameObject.AddComponent<SchedulerManager>();
		gameObject.AddComponent<GameUpdateBehaviour>();
		gameObject.AddComponent<SVActionManager>();
		gameObject.AddComponent<ItemManager>();
		gameObject.AddComponent<SVLevelManager>();
		gameObject.AddComponent<LootTableManager>();
		gameObject.AddComponent<SVSoundManager>();
		gameObject.AddComponent<BoostManager>();
		gameObject.AddComponent<MobileStorageManager>();
		gameObject.AddComponent<CurrencyTransactionsBlobManager>();
		gameObject.AddComponent<SVQuestManager>();
		gameObject.AddComponent<FarmStorageManager>();
		gameObject.AddComponent<NotifyingItems>();
		gameObject.AddComponent<Legacy.Wellezo.Dravalin.DRAVALINComponent>();
		gameObject.AddComponent<SocialManager>();
		gameObject.AddComponent<TwitterManager>();
		gameObject.AddComponent<DeviceManager>();
		gameObject.AddComponent<SocialGiftManager>();
		gameObject.AddComponent<Invitesv2Manager>();
		gameObject.AddComponent<AvatarManager>();
		gameObject.AddComponent<PlayerPurchaseTracker>();
		gameObject.AddComponent<Legacy.Wellezo.Dravalin.GameMECOManager>();
		gameObject.AddComponent<InAppPurchaseInitializer>();
		gameObject.AddComponent<IAPManager>();
		gameObject.AddComponent<IAPDynamicStarterPack>();
		gameObject.AddComponent<AnimalXPBoostManager>();
		gameObject.AddComponent<SocialBoostManager>();
		gameObject.AddComponent<BoostCollectionManager>();
		gameObject.AddComponent<SocialBoostHistoryManager>();
		gameObject.AddComponent<HUDWidgetPriorityHandler>();
		gameObject.AddComponent<LandExpansionManager>();
		gameObject.AddComponent<PollutableEntityManager>();
		gameObject.AddComponent<DooberInventorySync>();
		gameObject.AddComponent<EventV2Manager>();
		gameObject.AddComponent<LeaderboardManager>();
		gameObject.AddComponent<OrderboardManager>();
		gameObject.AddComponent<StateMachineInitializer>();
		gameObject.AddComponent<ZLocManager>();
		gameObject.AddComponent<PushNotificationManager>();
		gameObject.AddComponent<SVUIManager>();
		gameObject.AddComponent<DialogManager>();
		gameObject.AddComponent<HUDTweenManager>();
		gameObject.AddComponent<SVZoomClient>();
		gameObject.AddComponent<TradingManager>();
		gameObject.AddComponent<BackFortyManager>();
		gameObject.AddComponent<MerchantManager>();
		gameObject.AddComponent<TreasureHuntingManager>();
		gameObject.AddComponent<SVConversationManager>();
		gameObject.AddComponent<EngagementTracker>();
		AllianceManager.Initialize();
		AllianceChatManager.Initialize();
		AllianceInviteManager.Initialize();
		MatchmakingManager.Initialize();
		AlliancePlayerValuesManager.CleanupStateMachine();
		AlliancePlayerValuesManager.InitializeStateMachine();
		GameObject mainCamera = new GameObject("Main Camera", typeof(Camera), typeof(SVRtsCameraController));
		mainCamera.transform.position = new Vector3(0f, 0f, -10f);
		gameObject.AddComponent<SVTouchManager>();
		gameObject.AddComponent<EventBoardManager>();
		gameObject.AddComponent<ThemedContentManager>();
		new GameObject("Board").AddComponent<SVEntitiesManager>();
		gameObject.AddComponent<HeroManager>();
		gameObject.AddComponent<AdsPlatformManager>();
		gameObject.AddComponent<DailyLoginBonusManager>();
		gameObject.AddComponent<LoginSeriesRewardManager>();
		gameObject.AddComponent<RUXManager>();
		gameObject.AddComponent<DecksOfCardsManager>();
		gameObject.AddComponent<RewardWheelManager>();
		gameObject.AddComponent<Game.Waterfall.WaterfallManager>();
		gameObject.AddComponent<WaterfallMinigameManager>();
		gameObject.AddComponent<CatchTheMonkeyManager>();
		gameObject.AddComponent<SVParticleEffectManager>();
		gameObject.AddComponent<AllianceMarketV2Manager>();
		gameObject.AddComponent<VisitorSpawnController>();
		// The cruise ship manager registers for the save before it builds its machine and context,
		// so its saved data is handed over once it is added.
		_heldRestores = new List<Action>();
		gameObject.AddComponent<CruiseShipManager>();
		List<Action> held = _heldRestores;
		_heldRestores = null;
		held.ForEach(restore => restore());
	}

	/// <summary>While set, the registered components' restores wait here instead of running at once.</summary>
	private List<Action> _heldRestores;

	private IEnumerator Start()
	{
		NetStatus.Connect(Server);
		SVZRuntime.Load(Server.RuntimeConfig);
		yield return SVStartupManager.RunInitializers();
		SVWellezoAuthInitializer.SignIn(Server);
		SVEntitiesManager.Instance.LoadEntities();
		GameLoaded = true;
		StatManager.Instance.CompleteTrackPerf(LoadPerfName);
		SVEngineNotifications.RaiseGameDidLoad();
		AnimalXPBoostManager.Instance.checkAndAddMOTD();
	}

	private void OnApplicationQuit()
	{
		SaveUserBlob(true, false);
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	private void Update()
	{
		if (Time.time >= _nextSecondTick)
		{
			_nextSecondTick += 1f;
			_secondsTicked++;
			SVGameNotifications.RaiseUITimerUpdate();
			if (_secondsTicked % 3 == 0)
			{
				SVEngineNotifications.RaisePeriodicUpdate3sec();
				SVGameNotifications.RaisePeriodicUpdate3Sec();
			}
			if (_secondsTicked % 9 == 0)
			{
				SVGameNotifications.RaisePeriodicUpdate9Sec();
			}
		}
	}

	private void LateUpdate()
	{
		if (_saveRequested)
		{
			SaveUserBlob(true, true);
		}
	}

	/// <summary>
	/// Reads the save file, if there is one: the player id and each component's data.
	/// A new player gets an id from the clock.
	/// </summary>
	private void ReadUserBlob()
	{
		_userBlob = new SVBlobIO(UserBlobFileName, true);
		_userBlob.ReadContentsFromLocalStorageImmediate(true);
		var blob = Json.Deserialize(_userBlob.Contents) as Dictionary<string, object>;
		if (blob == null && !_userBlob.IsNew() && _userBlob.Restore())
		{
			blob = Json.Deserialize(_userBlob.Contents) as Dictionary<string, object>;
		}
		object playerId, components;
		if (blob != null && blob.TryGetValue("playerId", out playerId) && blob.TryGetValue("components", out components))
		{
			PlayerID = Convert.ToInt64(playerId, CultureInfo.InvariantCulture);
			_savedComponents = components as Dictionary<string, object> ?? new Dictionary<string, object>();
		}
		else
		{
			PlayerID = SVTime.CurrentUnixMS();
			_savedComponents = new Dictionary<string, object>();
		}
	}

	private static string KeyOf(IUserBlobCallbacks2 component, string key)
	{
		if (!string.IsNullOrEmpty(key))
		{
			return key;
		}
		var unique = component as IUserBlobCallbacksUniqueIdentifier;
		return unique != null && !string.IsNullOrEmpty(unique.UniqueIdentifier) ? unique.UniqueIdentifier : component.GetType().Name;
	}

	/// <summary>
	/// Registers a component for the save and hands it its saved data (an empty dictionary when
	/// there is none): under its key (by default its UniqueIdentifier, else its type's name), or
	/// under its legacy key. Registering again only hands the data back again.
	/// </summary>
	public void RegisterComponentForUserBlob(IUserBlobCallbacks2 component, string key = null, bool dontDestroy = true)
	{
		string blobKey = KeyOf(component, key);
		if (!_registrations.Any(r => r.Component == component))
		{
			_registrations.Add(new Registration { Component = component, Key = key, DontDestroy = dontDestroy });
		}
		object saved;
		if (!_savedComponents.TryGetValue(blobKey, out saved) && component is IUserBlobCallbackWithLegacyData legacy)
		{
			_savedComponents.TryGetValue(legacy.GetLegacyKey(), out saved);
		}
		var data = saved as Dictionary<string, object> ?? new Dictionary<string, object>();
		if (_heldRestores != null)
		{
			_heldRestores.Add(() => component.RestoreFromBlobData(data));
			return;
		}
		component.RestoreFromBlobData(data);
	}

	/// <summary>Asks for a save at the end of this frame; several requests make one save.</summary>
	public static void RequestSaveUserBlob()
	{
		if (Instance != null)
		{
			Instance._saveRequested = true;
		}
	}

	/// <summary>
	/// Asks every registered component for its data (and its summary and progress, where it gives
	/// them) and writes the save. A component that was destroyed is dropped. The write happens now
	/// with immediate, else over the next frames; with syncToCloud the save also goes to the storage
	/// server, and CloudSyncUploadedSuccessfully is raised once it is there.
	/// </summary>
	public void SaveUserBlob(bool immediate, bool syncToCloud)
	{
		_saveRequested = false;
		_registrations.RemoveAll(r => r.Component is UnityEngine.Object o && o == null);
		var components = new BlobSaveDictionary();
		var summaries = new BlobSaveDictionary();
		var progress = new BlobSaveDictionary();
		foreach (Registration registration in _registrations)
		{
			string key = KeyOf(registration.Component, registration.Key);
			BlobSaveDictionary data = registration.Component.GetBlobDataToSave();
			if (data != null)
			{
				components.Add(key, data);
				_savedComponents[key] = Json.Deserialize(Json.Serialize(data));
			}
			if (registration.Component is IUserBlobSummaryCallbacks summary)
			{
				summaries.Add(key, new BlobSaveDictionary(summary.GetBlobSummaryDataToSave().GetEnumerator()));
			}
			if (registration.Component is IUserBlobProgressCallbacks progressCallbacks)
			{
				var entry = new BlobSaveDictionary();
				entry.Add("progress", progressCallbacks.GetBlobProgressToSave());
				entry.Add("subProgress", progressCallbacks.GetBlobSubProgressToSave());
				entry.Add("details", new BlobSaveDictionary(progressCallbacks.GetBlobProgressDetailsToSave().GetEnumerator()));
				progress.Add(key, entry);
			}
		}
		var blob = new BlobSaveDictionary();
		blob.Add("playerId", PlayerID);
		blob.Add("savedAt", SVTime.CurrentUnix());
		blob.Add("components", components);
		blob.Add("summary", summaries);
		blob.Add("progress", progress);
		_userBlob.Contents = Json.Serialize(blob);
		_userBlob.CompressedContents = null;
		if (immediate)
		{
			_userBlob.WriteContentsToLocalStorageImmediate();
		}
		else
		{
			StartCoroutine(WriteOverFrames());
		}
		if (syncToCloud && MobileStorageManager.Instance != null)
		{
			MobileStorageManager.Instance.SaveBlob(UserBlobFileName, _userBlob.Contents, PlayerIDString, (zids, response) => CloudSyncUploadedSuccessfully?.Invoke(), null);
		}
	}

	private IEnumerator WriteOverFrames()
	{
		foreach (object step in _userBlob.WriteContentsToLocalStorageCoroutine(true))
		{
			yield return step;
		}
	}
}
