using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Watch-to-earn: the reward wheels by placement (the board's, the quest's, the daily bonus's),
/// each with its daily views. Opening a wheel shows an ad video; a video watched to the end lets
/// the wheel spin, the spin lands on the drawn slot and grants its loot, and closing the wheel then
/// collects it, which counts the view. The wheels are kept in the save.
/// </summary>
public class RewardWheelManager : MonoBehaviour, IUserBlobCallbacks2
{
	public const string Experiment = "tt_w2e_master";

	public const string WheelDialog = "UI-Prefabs/WatchToEarn_Wheel";

	/// <summary>How long the wheel turns before it stops on its slot.</summary>
	public const float SpinSeconds = 3f;

	private readonly Dictionary<RewardWheelModel.WheelType, RewardWheelModel> _wheels = new Dictionary<RewardWheelModel.WheelType, RewardWheelModel>();

	public static RewardWheelManager Instance { get; private set; }

	/// <summary>Whether watch-to-earn is on in its experiment.</summary>
	public static bool FEATURE_ON
	{
		get { return EosManager.Instance != null && EosManager.Instance.GetExperimentVariantAsInt(Experiment) > 0; }
	}

	/// <summary>Whether the wheel's revamp (variant 2 of its experiment, with the branded board prop) is on.</summary>
	public static bool REVAMP_ON
	{
		get { return EosManager.Instance != null && EosManager.Instance.GetExperimentVariantAsInt(Experiment) >= 2; }
	}

	/// <summary>The wheel on screen.</summary>
	public RewardWheelModel CurrentGameWheel { get; private set; }

	public void Awake()
	{
		Instance = this;
		foreach (RewardWheelModel.WheelType type in System.Enum.GetValues(typeof(RewardWheelModel.WheelType)))
		{
			_wheels[type] = new RewardWheelModel(type);
		}
		SVGameManager.Instance.RegisterComponentForUserBlob(this);
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>The quest that the quest wheel's views count for: the W2EQuest setting's.</summary>
	public ProtoQuest GetQuest()
	{
		ProtoSetting questId = SVProtoDatabase.GetSetting("W2EQuest");
		return questId == null ? null : SVQuestManager.Instance.GetQuest(questId);
	}

	public void OpenGameBoardWheelDialog()
	{
		OpenWheelDialog(RewardWheelModel.WheelType.GAMEBOARD);
	}

	public void OpenDLBWheelDialog()
	{
		OpenWheelDialog(RewardWheelModel.WheelType.DLB);
	}

	/// <summary>
	/// Opens the wheel: a new game starts (with fresh rewards) unless one is under way, and an ad
	/// video plays while there are views left today.
	/// </summary>
	private void OpenWheelDialog(RewardWheelModel.WheelType type)
	{
		CurrentGameWheel = _wheels[type];
		if (!CurrentGameWheel.HasViews())
		{
			CurrentGameWheel.SetRanOutOfViews();
		}
		else if (CurrentGameWheel.CurrentState == RewardWheelModel.GameState.INITIALIZE || CurrentGameWheel.CurrentState == RewardWheelModel.GameState.GETMORESPINS || CurrentGameWheel.CurrentState == RewardWheelModel.GameState.PREPARE_NEWGAME)
		{
			if (CurrentGameWheel.CurrentState != RewardWheelModel.GameState.PREPARE_NEWGAME)
			{
				CurrentGameWheel.GenerateRewards();
			}
			CurrentGameWheel.StartNewGame();
		}
		StatManager.Instance.TrackCount("hud_clicks", "dialog", "watch_to_earn", type.ToString().ToLowerInvariant(), "view", 1L);
		SVUIManager.Instance.OpenDialogByName(WheelDialog).GetComponent<SVDialog>().CloseDelegate = CollectCurrentGameWheel;
		if (CurrentGameWheel.CurrentState == RewardWheelModel.GameState.WATCHVIDEO)
		{
			AdsPlatformManager.Instance.ShowVideoAd(type.ToString(), OnVideoFinished);
		}
	}

	private void OnVideoFinished(string slotId, bool completed)
	{
		if (completed && CurrentGameWheel.CurrentState == RewardWheelModel.GameState.WATCHVIDEO)
		{
			CurrentGameWheel.ChangeState();
		}
	}

	/// <summary>Draws the slot the wheel stops on and turns it; the slot's loot comes when it stops.</summary>
	public void SpinCurrentGameWheel()
	{
		if (CurrentGameWheel == null || CurrentGameWheel.CurrentState != RewardWheelModel.GameState.SPIN)
		{
			return;
		}
		CurrentGameWheel.SpinWheel();
		CurrentGameWheel.ChangeState();
		StartCoroutine(StopWheel(CurrentGameWheel));
	}

	private IEnumerator StopWheel(RewardWheelModel wheel)
	{
		yield return new WaitForSeconds(SpinSeconds);
		wheel.ChangeState();
		foreach (KeyValuePair<string, int> loot in wheel.GetSlotLootRewards(wheel.LastSlotWon))
		{
			wheel.CollectRewardLoot(loot.Key, loot.Value);
		}
		wheel.ChangeState();
	}

	/// <summary>Ends the game whose prize was granted, which counts the view: the wheel's closing after the prize.</summary>
	public void CollectCurrentGameWheel()
	{
		if (CurrentGameWheel != null && CurrentGameWheel.CurrentState == RewardWheelModel.GameState.COLLECT)
		{
			CurrentGameWheel.ChangeState();
		}
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var data = new BlobSaveDictionary();
		foreach (KeyValuePair<RewardWheelModel.WheelType, RewardWheelModel> wheel in _wheels)
		{
			data.Add(wheel.Key.ToString(), wheel.Value.GetBlobDataToSave());
		}
		return data;
	}

	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		foreach (KeyValuePair<RewardWheelModel.WheelType, RewardWheelModel> wheel in _wheels)
		{
			object saved;
			if (membersAndValues.TryGetValue(wheel.Key.ToString(), out saved))
			{
				wheel.Value.RestoreFromBlobData(saved as Dictionary<string, object>);
			}
		}
	}
}
