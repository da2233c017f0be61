using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Engine.Scripts.ProtoDB;

/// <summary>
/// Members with no explicit value are numbered by position in this file. Inserting a member in any
/// such enum shifts every later value.
/// </summary>
public enum PhaseStates {
	Locked,
	Unlocked,
	InProgress,
	Complete
}
public enum WorkshopCollectState {
	Idle,
	Working,
	AllDone,
	WorkingAndSomeDone,
	Locked
}
/// <summary>
/// Expired is the last member, so adding a new member after it leaves the earlier values unchanged.
/// </summary>
public enum MillStageState {
    Idle,
    Active,
    Done,
	Expired
}
public enum MarketCategory
{
	None,
	Crop,
	Animal,
	WorkStation,
	Decoration,
	PrizedAnimal,
	FarmHand,
	PremiumFarmHand,
	SpecialItem
}
public enum TendType {
	Default,
	Done,
	Doober,
	Introduce
}
public enum RuinType {
	FarmScene,
	PrizedAnimal
}
public enum OrderItemSourceType
{
	craft,
	poi,
	poiCraft,
	animal,
	crop,
	tree,
	misc
}
public enum ToolInteractionState
{
	unknown,
	inactive,
	idle,
	active
};
/// <summary>
/// Choice of what to do when storage is full: abort, discard or ignore.
/// </summary>
public enum StorageOverflowMode {
    Abort,
    Discard,
    Ignore
}

/// <summary>
/// There is only one calculator type, CoinXP.
/// </summary>
public enum RewardCalculatorType
{
    CoinXP
}
/// <summary>
/// None and Any come last, after the real target types.
/// </summary>
public enum TargetElementType {
	GameObj,
	Pick,
	UITool,
	HUDElem,
	DialogButton,
	GameBoard,
	LandExpansion,
	None,
	Any 
};
public enum VectorComponent {
	X, Y, Z
}

/// <summary>
/// Values run from Position = 0, through Rotation = 1, to Scale = 2.
/// </summary>
public enum TransformComponent
{
    Position = 0,
    Rotation,
    Scale
}
public enum TargetedIAPType
{
	InAppPurchaseCoins,
	InAppPurchaseCrowns,
	InAppPurchasePearls,
	OutOfCurrencyCrowns,
	OutOfCurrencyCoins,
	OutOfCurrencyPearls,
	OldInAppPurchaseCoins,
	OldInAppPurchaseCrowns,
	OldInAppPurchasePearls,
}
/// <summary>
/// Add new task types at the end so existing values stay the same. The trailing commas and spacing
/// have no effect on the values.
/// </summary>
public enum QuestTaskType
{
	ClearDebris,
	EntityMove,
	EntitySell,
	EntityTend,
	EntityUpgrade,
	FastFinish,
	LandExpansion,
	MarketBuy,
	MarketOpen,
	QuestHelp,
	ResourceChanged,
	RuinExplore,
	UIOpenDialog,
	Zoom,
	BuildingConstructionComplete,
	MarketSell,
	FTUEComplete,
	SeafarerSell,
	FreeHero,
	BuildingInteract,
	Crafting,
	TrollMerchant,
	AnimationComplete,
	AnimationStart,
	GenericEvent,
	CropStartedEvent,
	CropCompletedEvent,
	MillStartedEvent,
	MillCompletedEvent,
	CritterHabitatStartedEvent,
	CritterHabitatCollectedEvent,
	SendSpeedSeed	,
	VisitFriend,
	UseFriendshipFertilizer	,
	JoinAlliance,
	AskForSpeedSeed,
	Mastery,
	RequestFarmHand	,
	TreasureChestOpened	,
	SocialEvent,
	TradingBuy,
	TradingSell	,
	CompleteWhenTimeIsUp,
	MarketSellOffers,
	BoostActivated,
	EventPointsAdded,
	WatchToEarn	,
	EntityStored	,
	EntityUnstored	,
	QuestProgress	,
	TreasureHunt,
	Connect4Complete	,
	Connect4OfferComplete	,
	GameOfChanceRewardGranted	,
	GameOfChanceFreePlayed	,
	GameOfChancePremiumPlayed	,
	GameOfChancePlayed	,
	ItemUsed	,
	ClearingPartUsed	,
	SocialBoostUsed	,
	FeatureEntryPoint	,
	SocialBoostPointsCollected	,
	CTMMovesMade	,
}
/// <summary>
/// The count member has to stay last, because its value equals the number of groups before it. With
/// four groups it is 4.
/// </summary>
public enum ProtoSoundGroup { 
	music, 
	fx, 
	vehicle, 
	doober,
	kProtoSoundGroupCount //TRACK ME: if you add a new sound, add it above this, the value goes to the group count
}
public enum QuestFictionFilterType {
	STRING,
	CLASS,
	LIST,
	DERIVED_ITEM
};
public enum ReplacementType {
    String,
    Timer,
    Number,
    Locale,
    Token,
    DateTime
}
public enum UITransitionStyle {
	Default,
	Zoom,
	Slide
}

public enum MotdCardType
{
	StarterPack,
	FreeGiftWithPurchase,
	FlashSale,
	RateThisGame,
	FacebookConnect,
	StarterPackMetro,
	StarterPackWP8,
	StarterPackAndroid,
	StarterPackKindle,
	LapserPack,
	SpeedSeed,
	MusicPromoKeithUrban,
	SiloIntro,
	SiloTeaser,
	PrizedHorse,
	WelcomeWagon,
	CaliforniaCow,
	CaliforniaCowEnded,
	EventComingsoon,
	EndOfEvent,
	HeroHouse,
	PremiumFH,
	PremiumFHExpired,
	EventIntro,
	ZadeCrossPromo,
	RepeatBuyer,
	Boosts,
	EventExpiringSoon,
	MarketSale,
	JoinCoop,
	BonoCollection,
	BonoOnBoard,
	BonoGeneric,
	TwitterIntro,
	MidEventInfo,
	CommunityGoalIntro,
	CommunityGoalOver,
	FollowUs,
	BonoCleanup,
	GameBoardObjectIntro,
	MarketItemIntro,
	ElbowGrease,
	GenericIntro,
	VilleRewards,
	CrittersEarlyAccess,
    Consumable,
    SpecialPack,
    SpecialPurchase,
    SpecialPurchaseCleanup,
	Matchmaking,
	ITSNBonusUpOneLevel
}
/// <summary>
/// Bronze through Diamond are 0 to 4. None is set to -1 explicitly, so its position in the list
/// does not matter.
/// </summary>
public enum LeagueCategory
{
	Bronze = 0,
	Silver,
	Gold,
	Ruby,
	Diamond,
	None = -1
}

public enum TouchDelegateType
{
	entity,
	hero
}

/// <summary>
/// Button state for social help, which also covers whether the request is sent to all players or to
/// the club.
/// </summary>
public enum SocialHelpButtonState
{
	None,
	All,
	Club,
	Requested,
	Fulfilled
}


public enum SocialHelpRequestState
{
	Requested,
	Fulfilled,
	Expired
}

/// <summary>
/// Here None comes last, unlike in SocialHelpButtonState where it comes first. Do not assume the
/// two enums line up.
/// </summary>
public enum SocialHelpRequestType
{
	All,
	Club,
	None
}

public enum SocialDailyBonusRewardType
{
	GrandPrize,
	Rare,
	Coins,
	Craft,
	MillOutput
}

public enum WaterfallMinigame1Trigger //for managing animations and the like
{
	Active,
	Paused,
	Animating,
	BlockHit,
	Falling,
	Shooting,
	Inactive
}

public enum ParamLocClass
{
	None,
	ProtoRuin,
	ProtoHero,
	ProtoInventoryItem,
	ProtoCrop,
	ProtoMillGroup,
	ProtoWorkshopGroup
}

public enum ParamChoiceType
{
	None,
	RandomWeightedList,
	InventoryDensity
}

/// <summary>
/// Chooses which of the two params a choice fills.
/// </summary>
public enum ParamChoiceTarget
{
	None,
	param,
	param2
}


namespace Game.Waterfall
{ 
	public enum WaterfallTrigger 
	{
		Reset,
		NotStarted,
		Intro,
		ReadyToStart,
		LTAConstruction,
		LTAUpkeep,
		Outro,
		Cleanup
	}

	public enum LTAMilestoneStates
	{
		Locked,
		InProgress,
		Basic,
		Premium
	}
}

/// <summary>
/// The values are set explicitly, so reordering the members does not change them.
/// </summary>
public enum WaterfallMinigame1CellType
{
	empty = 0,
	nonreward = 1,
	roof = 2,
	LTAReward = 3,
	goldReward = 4,
	silverReward = 5
}


public enum WaterfallMinigame1CellCurrentState
{
	inactive,
	active,
	popping,
	falling,
	fallen
}

public enum WaterfallMinigame2Trigger
{
	Active,
	Spinning,
	Moving,
	Inactive,
	Animating,
	Transitioning,
	End
}

/// <summary>
/// The values are set explicitly. ANY = 4 matches any category.
/// </summary>
public enum PlayerPurchaseCategory
{
	ACTIVE_PAYER				=0,//an active player will be keepign up monthly and do one off purchases
	MONTHLY_ACTIVE_PAYER		=1,// a monthly active payer has kept up with the subscription but only has been typically keeping up with monthly purchases and may occasionally make one off purchases
	LAPSED_MONTHLY_ACTIVE_PAYER	=2,//a lapsed monthly active payer has lapsed on a monthly purchase within the past 7 days and typically hasn't restarted
	NON_ACTIVE_PAYER			=3,//a non active payer has never made any purchases in their play history
	ANY                         =4 //any category
}

/// <summary>
/// The values are set explicitly. PAYER_TIER_ANY = 3 matches any tier.
/// </summary>
public enum PlayerPurchaseTier
{
	PAYER_TIER_ONE				=0,	//this person is a whale wth whom you wish to snare in your chains/make it rain for
	PAYER_TIER_TWO				=1,	/*this person is extremely valuable and you should
										 target high monetizing assets at them to retain them*/
	PAYER_TIER_THREE			=2,	/*the person has some value and you should use low
										 cost purchase dialogs to figure out how better monetize them*/
	PAYER_TIER_ANY              =3 //any tier
}

public enum SeafarerOfferStatus
{
    Available, //: Could happen (when traveling to new islands)
    Unavailable, //: Inherent state
    Stale
}

public enum LoginSeriesRewardType
{
	None,
	Regular,
	Paid
}



public enum UIScreenAnchor
{
	Default,
	None,
	Center,
	Top,
	Right,
	Bottom,
	Left
}
/// <summary>
/// Frame statistics: counts for draw calls, triangles and vertices, batched totals, and the
/// minimum, maximum and average frame times.
/// </summary>
public struct UnityFrameStatsBuffer
{
	public int drawCallCount;
	public int triCount;
	public int vertCount;
	public int batchedDrawCallCount;
	public int batchedTris;
	public int batchedVerts;
	public float drawCallTime;
	public float batchDt;
	public float frametimeMax;
	public float frametimeMin;
	public float frametimeAvg;
}

public enum SVButtonTrigger
{
    OnClick,
    OnMouseOver,
    OnMouseOut,
    OnPress,
    OnRelease
}

//requires coroutines
//combines with yield return to await the execution of this
//routine and not yield a frame
public delegate System.Collections.IEnumerator SVInitializerCoroutine();

/// <summary>
/// Broad kinds of purchase, from soft currency to packages.
/// </summary>
public enum PurchaseCategory {SoftCurrency, HardCurrency, SpecialCurrency, Package}


/// <summary>
/// How often an observer is checked: every frame, second or minute.
/// </summary>
public enum ObserveFrequency
{
	Frame,
	Second,
	Minute
}

public enum SVQuestDialogType
{
	INTRO,
	ACTIVE,
	EXPIRING,
	COMPLETE,
	EXPIRED

}

public enum ProtoQuestState
{
	Idle,
	Active,
	Complete
}

/// <summary>
/// Result of a double check on a special event: drop, retry or valid.
/// </summary>
public enum SVSpecialEventDoubleCheckResult
{
	INVALID_DROP,
	INVALID_RETRY,
	VALID
}

/// <summary>
/// Priority levels for special events.
/// </summary>
public enum SVSpecialEventPriority
{
	MARKETING,
	EXPIRING_QUEST,
	COMPLETE_QUEST,
	NEW_QUEST,
	EXPIRED_QUEST,
	EVENT_MANAGER
}

public enum SVQuestEventType
{
	EXPIRING,
	INTRO,
	COMPLETE,
	PROGRESS,
	EXPIRED,
	ACTIVE,
	ADDED,
	NONE
}

public enum OrderBuilderType
{
	Default,
	TimeLimited
}


public enum ProtoEventV2State
{
	Live,
	Stripped
}

namespace Com.Google.Android.Gms.Common.Api {
	/// <summary>
	/// Plugin mirrors of Google Play Services result types. Their shape has to match the Java
	/// interfaces they stand in for.
	/// </summary>
	public interface Result
	{
		/// <summary>
		/// Returns the status of the operation.
		/// </summary>
		/// <returns>
		/// The status.
		/// </returns>
		Status getStatus ();
	}
	public interface ResultCallback<R> where R : Result
	{
		/// <summary>
		/// Delivers the result of the operation.
		/// </summary>
		/// <param name="result">
		/// A <see cref="Result"/>
		/// The result of the operation.
		/// </param>
		void onResult(R arg_Result_1);
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// The entry point to the Google Play games Stats API.
	/// </summary>
	public interface Stats
	{
		/// <summary>
		/// Load a snapshot of the player's current player stats.
		/// </summary>
		/// <param name="apiClient">
		/// A <see cref="Com.Google.Android.Gms.Common.Api.GoogleApiClient"/>
		/// Client to connect to the service. The client must be connected before calling this method.
		/// </param>
		/// <param name="forceReload">
		/// A <see cref="System.Boolean"/>
		/// If true, this call will clear any locally cached data and attempt to fetch the latest
		/// data from the server. This would commonly be used for something like a user-initiated refresh.
		/// Normally, this should be set to false to gain advantages of data caching.
		/// </param>
		Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);

	}

	/// <summary>
	/// Result that carries the player stats loaded by the Stats API.
	/// </summary>
	public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
	{
		/// <summary>
		/// Get the Stats loaded from the server.
		/// </summary>
		PlayerStats getPlayerStats();
	}
}

namespace GooglePlayGames
{
		/// <summary>
		/// Delegate to report player progress.
		/// </summary>
		internal delegate void ReportProgress(string id, double progress,
		                                       Action<bool> callback);
}

namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Enumeration of leaderboard collections.
	/// </summary>
	public enum LeaderboardCollection {
		/// <summary>
		/// Get only the public (global) leaderboard collection.
		/// </summary>
		Public = 1,
		/// <summary>
		/// Get only the social leaderboard collection.
		/// </summary>
		Social
	};

	/// <summary>
	/// Enumeration of possible data sources. Currently only being used
	/// for loading events.
	/// </summary>
	public enum DataSource {
		/// <summary>
		/// Causes events to be loaded from the cache if possible, and only
		/// do a network load if required. When done, the cache will be updated.
		/// </summary>
		ReadCacheOrNetwork,
		/// <summary>
		/// Causes the events to be loaded from a remote network load.
		/// Upon success, the cache will be updated.
		/// </summary>
		ReadNetworkOnly
	};
	/// <summary>
	/// Enumeration of gravity values.
	/// </summary>
	public enum Gravity {
		/// <summary>
		/// Explicit values for each gravity constant. Keep them exactly as they are when editing
		/// this enum.
		/// </summary>
		TOP = 48,
		BOTTOM = 80,
		LEFT = 3,
		RIGHT = 5,
		CENTER_HORIZONTAL = 1
	};
}

namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Delegate for invitation received.
	/// </summary>
    public delegate void InvitationReceivedDelegate(GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, bool shouldAutoAccept);
}

namespace AnimationOrTween {
	/// <summary>
	/// Reverse and Forward are -1 and +1, so the value can act as a sign for direction, with 0
	/// meaning toggle.
	/// </summary>
	public enum Direction {
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	public enum EnableCondition {
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// Uses the same signs as Direction: -1 disables after reverse, +1 after forward, 0 never
	/// disables.
	/// </summary>
	public enum DisableCondition {
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
namespace AdColony
{
	
	/// <summary>
	/// Specifies the user's marital status.
	/// </summary>
	public enum AdMetadataMaritalStatusType
	{
		/// <summary>
		/// Unknown marital status
		/// </summary>
		Unknown = 0,	
		/// <summary>
		/// Reports a user with a single status.
		/// </summary>
		Single,		
		/// <summary>
		/// Reports a user with a married status.
		/// </summary>
		Married		
	};
	/// <summary>
	/// Specifies the current education leve of a user.
	/// </summary>
	public enum AdMetadataEducationLevelType
	{
		/// <summary>
		/// Unknown level status.
		/// </summary>
		Unknown = 0,
		/// <summary>
		/// Education level of no high school.
		/// </summary>
		GradeSchool,	
		/// <summary>
		/// Education level of some high school.
		/// </summary>
		SomeHighSchool,	
		/// <summary>
		/// Education level of completed high school.
		/// </summary>
		HighSchool,	
		/// <summary>
		/// Education level of some college.
		/// </summary>
		SomeCollege,	
		/// <summary>
		/// Education level of an associates degree.
		/// </summary>
		AssociateDegree,
		/// <summary>
		/// Education level of a bachelors degree.
		/// </summary>
		BachelorDegree,
		/// <summary>
		/// Education level of higher than a bachelors degree.
		/// </summary>
		GraduateDegree	
	};

	/// <summary>
	/// Specifies the gender type of the user, or first user for paired gender targeting.
	/// </summary>
	public enum AdMetadataGenderType
	{
		/// <summary>
		/// Unknown gender
		/// </summary>
		Unknown = 0,					
		/// <summary>
		/// Male gender.
		/// </summary>
		Male,							
		/// <summary>
		/// Female gender
		/// </summary>
		Female							
	};
	/// <summary>
	/// Specifies the orientation type of ad and/or ad requests.
	/// </summary>
	public enum AdOrientationType
	{
		/// <summary>
		/// Specify portrait orientation for ad requests.
		/// </summary>
		AdColonyOrientationPortrait = 0,		
		/// <summary>
		/// Specify landscape orientation for ad requests.
		/// </summary>
		AdColonyOrientationLandscape = 1,		
		/// <summary>
		/// Specify all orientation types for ad requests.
		/// </summary>
		AdColonyOrientationAll = 2		
	};
	/// <summary>
	/// Type of zone.
	/// </summary>
	public enum AdZoneType
	{
		/// <summary>
		/// Interstitial in-app purchase advertisement.
		/// </summary>
		AdColonyZoneTypeInterstitial = 0,		/// <summary>
		/// Native banner advertisement.
		/// </summary>
		AdColonyZoneTypeBanner = 1,		/// <summary>
		/// Native advertisement.
		/// </summary>
		AdColonyZoneTypeNative = 2		
	};

	/// <summary>
	/// Zone IAP Engagement state constants.
	/// </summary>
	public enum AdsIAPEngagementType
	{
		/// <summary>
		/// IAP Engagement appears at the end of a video ad.
		/// </summary>
		AdColonyIAPEngagementEndCard = 0,	
		/// <summary>
		/// IAP Engagement appears as an overlay above an ad.
		/// </summary>
		AdColonyIAPEngagementOverlay		
	};
	
}

namespace Game.Waterfall
{ 
	/// <summary>
	/// Claim progress of a milestone: not claimed, ready to claim, claimed.
	/// </summary>
	public enum LTAMilestoneClaimStates
	{
		NotClaimed,
		ReadyToClaim,
		Claimed
	}
}

public enum TaskState
{
	Locked,
	InProgress,
	Complete
}

namespace Engine.Scripts.ProtoDB
{
    /// <summary>
    /// Protos that can override their hard cash price.
    /// </summary>
    public interface IProtoHardCashOverride
    {
        bool overrideHardCashPrice { get; set; }
    }
}

/// <summary>
/// Stat event kinds. The enum is internal, so it is visible only inside this assembly.
/// </summary>
internal enum statstype
{
	DialogView,
	VipName,
	VipNumber,
	DialogViewClose,
	RewardDialogview,
	VipSubmissionSucess,
	VipSubmissionError,
	RewardGrantValue
}
