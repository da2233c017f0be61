using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using UnityEngine;

/// <summary>
/// Catch the monkey: a round on a map of monkeys and crates (5 columns by 11 rows, cells named
/// "Sprite" + (5 * y + x)) that the game server deals to the player and a rival. The player moves
/// one cell up, down, left or right a move; a monkey or a crate reached first is caught and grants
/// its loot. Out of moves, the round ends: it is won with more monkeys than the rival, and the
/// cool down of the event's round starts. The round's number, the rounds won and the cool down's
/// end are kept in the player's save.
/// </summary>
public class CatchTheMonkeyManager : MonoBehaviour, IUserBlobCallbacks2
{
	public enum CTMGridState
	{
		Empty,
		Monkey,
		LootCrate
	}

	public const int Width = 5;

	public const int Height = 11;

	public const string CoolDownDialog = "UI-Prefabs-F2M/CatchTheMonkey/CTMCoolDown";

	public const string RewardInfoDialog = "UI-Prefabs-F2M/CatchTheMonkey/CTMRewardInfo";

	private long _coolDownEnd;

	public static CatchTheMonkeyManager Instance { get; private set; }

	/// <summary>The map of the round under way, by x then y.</summary>
	public static CTMGridState[,] CTMMap = new CTMGridState[Width, Height];

	/// <summary>The cells the player can move to, by name, with their direction.</summary>
	private static Dictionary<string, string> _eligibleMoves = new Dictionary<string, string>();

	/// <summary>Raised with the player's old and new cell.</summary>
	public static event Action<int, int, int, int> PlayerPosChanged;

	/// <summary>Raised with the rival's old position ("x AND y") and new cell.</summary>
	public static event Action<string, int, int> PlayerOtherPosChanged;

	/// <summary>Raised with the moves left after a move.</summary>
	public static event Action<int> NumMovesReduced;

	/// <summary>Raised when the player reaches a monkey: whether it was caught (not taken by the rival first), and its cell.</summary>
	public static event Action<bool, int, int> MonkeyCaught;

	/// <summary>Raised when the player reaches a crate, as MonkeyCaught.</summary>
	public static event Action<bool, int, int> LootCaught;

	/// <summary>Raised when a new map has come.</summary>
	public static event Action MapAddNew;

	public static int roundsWon;

	/// <summary>The number of the round under way, from 1.</summary>
	public static int RoundNum = 1;

	public CatchTheMonkeyContext MyContext { get; private set; }

	private static GameServer Server
	{
		get { return SVGameManager.Instance.Server; }
	}

	private static long Now
	{
		get { return NetStatus.GetServerAuthoritativeTime("CatchTheMonkey"); }
	}

	public void Awake()
	{
		Instance = this;
		MyContext = new CatchTheMonkeyContext();
		roundsWon = 0;
		RoundNum = 1;
		SVGameManager.Instance.RegisterComponentForUserBlob(this, "CatchTheMonkey");
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>The tutorial runs while its quest (the CTM_FtueQuest setting's) is active.</summary>
	public static bool IsFtueActive()
	{
		ProtoSetting quest = SVProtoDatabase.GetSetting("CTM_FtueQuest");
		return quest != null && SVQuestManager.isQuestActive(quest);
	}

	public static bool IsFtueComplete()
	{
		return !IsFtueActive();
	}

	public bool IsInCooldown()
	{
		return Now < _coolDownEnd;
	}

	/// <summary>The seconds until the cool down ends; zero out of it.</summary>
	public long CoolDownSecondsLeft
	{
		get { return Math.Max(0L, _coolDownEnd - Now); }
	}

	public void OpenCTMCoolDown()
	{
		SVUIManager.Instance.OpenDialogByName(CoolDownDialog);
	}

	public void onClickInfoBtn()
	{
		SVUIManager.Instance.OpenDialogByName(RewardInfoDialog);
	}

	public void onCloseInfoBtn()
	{
		SVUIManager.Instance.CloseDialogsByType<CTMRewardInfoViewModel>();
	}

	public bool CanMove()
	{
		return MyContext.numMovesRemaining > 0 && !IsInCooldown();
	}

	/// <summary>Asks the server for the round's map; the callback hears whether it came.</summary>
	public void GetMap(Action<bool> callback)
	{
		if (!NetStatus.IsOnline())
		{
			callback(false);
			return;
		}
		GameServerStandIn.CatchTheMonkey.Round round = Server.CatchTheMonkey.Deal(RoundNum, SVGameManager.PlayerIDString);
		int[] position = round.Positions[SVGameManager.PlayerIDString];
		for (int i = 0; i < round.Cells.Length; i++)
		{
			CTMMap[i % Width, i / Width] = (CTMGridState)round.Cells[i];
		}
		StartRound(round.MapId, position[0], position[1]);
		MapAddNew?.Invoke();
		callback(true);
	}

	/// <summary>The tutorial's map: a monkey above the player and a crate to its left.</summary>
	public void CreateFakeMap()
	{
		CTMMap = new CTMGridState[Width, Height];
		CTMMap[Width / 2, Height - 2] = CTMGridState.Monkey;
		CTMMap[Width / 2 - 1, Height - 1] = CTMGridState.LootCrate;
		StartRound(0, Width / 2, Height - 1);
	}

	private void StartRound(long mapId, int x, int y)
	{
		MyContext.mapId = mapId;
		MyContext.roundNum = RoundNum;
		MyContext.monkeysCaught = 0;
		MyContext.setMoves(SVProtoDatabase.GetSettingOrDefault("CTM_Moves", 5));
		initPos(x, y);
	}

	/// <summary>Puts the player on the cell and works out the cells it can move to.</summary>
	public void initPos(int x, int y)
	{
		MyContext.playerPositionCon.xCoord = x;
		MyContext.playerPositionCon.yCoord = y;
		_eligibleMoves = eligibleMoves(x, y, Width - 1, Height - 1);
	}

	/// <summary>The cells next to a cell (up, down, left, right) within 0..maxx and 0..maxy, by name, with their direction.</summary>
	public static Dictionary<string, string> eligibleMoves(int x, int y, int maxx, int maxy)
	{
		var moves = new Dictionary<string, string>();
		foreach (KeyValuePair<string, Vector2> direction in new Dictionary<string, Vector2> { { "up", new Vector2(0, -1) }, { "down", new Vector2(0, 1) }, { "left", new Vector2(-1, 0) }, { "right", new Vector2(1, 0) } })
		{
			int nx = x + (int)direction.Value.x;
			int ny = y + (int)direction.Value.y;
			if (nx >= 0 && nx <= maxx && ny >= 0 && ny <= maxy)
			{
				moves["Sprite" + (Width * ny + nx)] = direction.Key;
			}
		}
		return moves;
	}

	/// <summary>
	/// The rival's cell as "x AND y" from the server, in the round under way or just played (the
	/// context's, as RoundNum is the next one once a round ends), or null while there is no rival.
	/// </summary>
	public string findSpriteForOtherPlayer()
	{
		int[] other = MyContext.mapId == 0 ? null : Server.CatchTheMonkey.OtherPosition(MyContext.roundNum, SVGameManager.PlayerIDString);
		return other == null ? null : other[0] + "AND" + other[1];
	}

	public void initOtherPlayerPos(int x, int y, string position)
	{
		MyContext.setOtherOldCood(MyContext.player2positionCood);
		MyContext.setOtherCood(position);
	}

	/// <summary>
	/// Hears the rival's position from the server and tells of a change; the callback hears
	/// whether the server answered.
	/// </summary>
	public void UpdatePosition(Action<bool> callback)
	{
		string other = NetStatus.IsOnline() ? findSpriteForOtherPlayer() : null;
		if (other != null && other != MyContext.player2positionCood)
		{
			string old = MyContext.player2positionCood;
			string[] cell = other.Split(new[] { "AND" }, StringSplitOptions.None);
			initOtherPlayerPos(int.Parse(cell[0]), int.Parse(cell[1]), other);
			PlayerOtherPosChanged?.Invoke(old, int.Parse(cell[0]), int.Parse(cell[1]));
		}
		callback?.Invoke(other != null);
	}

	/// <summary>The cell of a cell's name ("Sprite13" is x 3, y 2).</summary>
	public bool getPositionOfSprite(string spriteName, out int x, out int y)
	{
		int index;
		x = y = -1;
		if (spriteName == null || !spriteName.StartsWith("Sprite") || !int.TryParse(spriteName.Substring(6), out index) || index < 0 || index >= Width * Height)
		{
			return false;
		}
		x = index % Width;
		y = index / Width;
		return true;
	}

	/// <summary>
	/// Moves the player to an eligible cell: a monkey or a crate there (unless the rival took it
	/// first) is caught and grants its loot; the last move ends the round.
	/// </summary>
	public void moveToSprite(string spriteName)
	{
		int x, y;
		if (!CanMove() || !_eligibleMoves.ContainsKey(spriteName) || !getPositionOfSprite(spriteName, out x, out y))
		{
			return;
		}
		CTMGridState caught = MyContext.mapId == 0 ? CTMMap[x, y] : (CTMGridState)Server.CatchTheMonkey.Move(MyContext.roundNum, SVGameManager.PlayerIDString, x, y);
		CTMGridState held = CTMMap[x, y];
		CTMMap[x, y] = CTMGridState.Empty;
		MyContext.numMovesRemaining--;
		int oldX = MyContext.playerPositionCon.xCoord, oldY = MyContext.playerPositionCon.yCoord;
		initPos(x, y);
		PlayerPosChanged?.Invoke(oldX, oldY, x, y);
		if (held != CTMGridState.Empty)
		{
			(held == CTMGridState.Monkey ? MonkeyCaught : LootCaught)?.Invoke(caught == held, x, y);
		}
		if (caught != CTMGridState.Empty)
		{
			if (caught == CTMGridState.Monkey)
			{
				MyContext.monkeysCaught++;
			}
			foreach (BaseReward reward in LootTableManager.Instance.RollRewards(caught == CTMGridState.Monkey ? "CTM_MonkeyLoot" : "CTM_CrateLoot"))
			{
				(reward as ItemReward)?.Grant();
			}
		}
		if (MyContext.numMovesRemaining == 0)
		{
			EndRound();
		}
		NumMovesReduced?.Invoke(MyContext.numMovesRemaining);
	}

	private void EndRound()
	{
		if (MyContext.mapId != 0)
		{
			int rival = Server.CatchTheMonkey.Deal(RoundNum, SVGameManager.PlayerIDString).MonkeysTaken.Where(p => p.Key != SVGameManager.PlayerIDString).Select(p => p.Value).DefaultIfEmpty(0).Max();
			if (MyContext.monkeysCaught > rival)
			{
				roundsWon++;
			}
		}
		ProtoCtmEvent ctmEvent = SVProtoDatabase.GetDataByType<ProtoCtmEvent>(false).Values.FirstOrDefault();
		ProtoCtmRoundData round = ctmEvent == null || ctmEvent.Rounds == null ? null : ctmEvent.Rounds.FirstOrDefault(r => r.RoundId == RoundNum);
		_coolDownEnd = Now + (round != null ? round.CooloffDuration : 0);
		RoundNum++;
		StatManager.Instance.TrackCount("CTM_001", "round_end", MyContext.mapId.ToString(), roundsWon.ToString(), 1L);
		SVGameManager.RequestSaveUserBlob();
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var data = new BlobSaveDictionary();
		data.Add("RoundNum", RoundNum);
		data.Add("RoundsWon", roundsWon);
		data.Add("CoolDownEnd", _coolDownEnd);
		return data;
	}

	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		RoundNum = membersAndValues.GetOrDefault("RoundNum", 1);
		roundsWon = membersAndValues.GetOrDefault("RoundsWon", 0);
		_coolDownEnd = membersAndValues.GetOrDefault("CoolDownEnd", 0L);
	}
}
