/*
 * Draws a 5-column by 11-row board of NGUI sprite cells and keeps it in step with the static
 * events of CatchTheMonkeyManager. Awake loads the monkey, loot and arrow prefabs, subscribes the
 * handlers and runs Initialize once. Initialize fills the name-to-sprite dictionary and starts a
 * coroutine that, after 0.3 seconds, places monkeys and loot from CatchTheMonkeyManager.CTMMap,
 * then the local player's arrows, then the other player. Every cell is addressed as "Sprite" +
 * (5*y + x), so column 2 of row 3 is Sprite17. Position handlers clear the old cell, move the
 * player objects with ZTween and re-attach arrows and click handlers, and OnDestroy removes the
 * same subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


public class CatchTheMonkeyMainUIViewModel : CatchTheMonkeyViewModelBase
{
	/// <summary>
	/// Inspector-assigned board cells, one per grid square; Sprite n sits at column n % 5 and row n
	/// / 5, so Sprite54 is column 4 of row 10.
	/// </summary>
	public UISprite Sprite0;
	public UISprite Sprite1;
	public UISprite Sprite2;
	public UISprite Sprite3;
	public UISprite Sprite4;
	public UISprite Sprite5;
	public UISprite Sprite6;
	public UISprite Sprite7;
	public UISprite Sprite8;
	public UISprite Sprite9;
	public UISprite Sprite10;
	public UISprite Sprite11;
	public UISprite Sprite12;
	public UISprite Sprite13;
	public UISprite Sprite14;
	public UISprite Sprite15;
	public UISprite Sprite16;
	public UISprite Sprite17;
	public UISprite Sprite18;
	public UISprite Sprite19;
	public UISprite Sprite20;
	public UISprite Sprite21;
	public UISprite Sprite22;
	public UISprite Sprite23;
	public UISprite Sprite24;
	public UISprite Sprite25;
	public UISprite Sprite26;
	public UISprite Sprite27;
	public UISprite Sprite28;
	public UISprite Sprite29;
	public UISprite Sprite30;
	public UISprite Sprite31;
	public UISprite Sprite32;
	public UISprite Sprite33;
	public UISprite Sprite34;
	public UISprite Sprite35;
	public UISprite Sprite36;
	public UISprite Sprite37;
	public UISprite Sprite38;
	public UISprite Sprite39;
	public UISprite Sprite40;
	public UISprite Sprite41;
	public UISprite Sprite42;
	public UISprite Sprite43;
	public UISprite Sprite44;
	public UISprite Sprite45;
	public UISprite Sprite46;
	public UISprite Sprite47;
	public UISprite Sprite48;
	public UISprite Sprite49;
	public UISprite Sprite50;
	public UISprite Sprite51;
	public UISprite Sprite52;
	public UISprite Sprite53;
	public UISprite Sprite54;
	/// <summary>
	/// Loaded in Awake and cloned under cells by NGUITools.AddChild; the children of
	/// prefabDirection named up, down, left and right are switched on or off before each clone is
	/// made.
	/// </summary>
	private UnityEngine.GameObject prefabMonkey;
	private UnityEngine.GameObject prefabLoot;
	private UnityEngine.GameObject prefabDirection;

	private UnityEngine.GameObject prefabFightVfx;
	/// <summary>
	/// Player objects that are activated when first placed and moved between cell positions with
	/// ZTween.
	/// </summary>
	public UnityEngine.GameObject prefabPlayer;
	public UnityEngine.GameObject prefabOtherPlayer;
	public UnityEngine.Animation wobbleAnimation;

	/// <summary>
	/// Maps "SpriteN" names to the cells above; it is filled once by createstrToSpriteDict, and
	/// indexer lookups throw for any name outside Sprite0 to Sprite54.
	/// </summary>
	private Dictionary<string, UISprite> dictStrToUISprite = new Dictionary<string, UISprite>();
	/// <summary>
	/// Last result of CatchTheMonkeyManager.eligibleMoves: keys are target cell names and values
	/// are "Up", "Down", "Left" or "Right"; it is null until highLightEligibleMoves first runs, so
	/// unHighLightOldEligibleMovesAndRemoveOldPlayer needs that call to have happened.
	/// </summary>
	private Dictionary<string, string> eligMoves;

	private Dictionary<string, int> dictStrToUpspritetest = new Dictionary<string, int>();
	private string player2Pos;

	public CatchTheMonkeyMainUIViewModel()
	{
	}

	/// <summary>
	/// The IsInitialized guard matters because setUp adds fixed keys to dictStrToUISprite, and
	/// adding the same key a second time would throw ArgumentException.
	/// </summary>
	public override void Initialize(ViewModelBase parent, params object[] models)
	{
		if (IsInitialized == false)
		{
			base.Initialize(parent, models);

			setUp();
		}
	}

	/// <summary>
	/// Removes the children of a cell whose names start with none of the excludes prefixes; a
	/// prefix such as "Player" spares both "PlayerTest..." and "PlayerOther..." children.
	/// </summary>
	public void destroyCTMchild(string spriteName, params string[] excludes)
	{
		int childIndex = 0;
		UnityEngine.Transform[] t = new UnityEngine.Transform[dictStrToUISprite[spriteName].gameObject.transform.childCount];
		// Children are gathered into an array first, so destroying them does not change the
		// transform while it is being enumerated; unused slots stay null and are skipped below.
		foreach(UnityEngine.Transform child in dictStrToUISprite[spriteName].gameObject.transform)
		{
			bool exclude = false;
			if(excludes != null)
			{
				foreach(string s in excludes)
				{
					if(child.name.StartsWith(s))
					{
						exclude = true;
					}
				}
			}

			if(!exclude)
			{
				t[childIndex] = child;
				childIndex++;
			}
		}

		foreach(UnityEngine.Transform child in t)
		{
			if(child != null)
			{
				// Object.Destroy only takes effect at the end of the frame, so unparenting first
				// makes the cell's childCount drop at once for code that runs later in this frame;
				// outside play mode DestroyImmediate is used instead.
				if (UnityEngine.Application.isPlaying)
				{
					if(child.parent != null)
					{
						child.parent = null;
					}
					UnityEngine.Object.Destroy(child.gameObject);
				}
				else
				{
					UnityEngine.Object.DestroyImmediate(child.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Shows or hides the arrow clones (children named ArrowTest...) under the local player's
	/// current cell, as read from _context.playerPositionCon; it does nothing if that cell name is
	/// not in the dictionary.
	/// </summary>
	private void setDirections(bool toSet = false)
	{
		
		int xcood = _context.playerPositionCon.xCoord;
		int ycood = _context.playerPositionCon.yCoord;
		string tempPlayerCoordsStr = "Sprite" + (5*ycood+xcood).ToString();
		if(dictStrToUISprite.ContainsKey(tempPlayerCoordsStr))
		{
			for(int j =0; j <dictStrToUISprite[tempPlayerCoordsStr].transform.childCount; j++)
			{
				UnityEngine.Transform child =dictStrToUISprite[tempPlayerCoordsStr].gameObject.transform.GetChild(j);
				if(child.name.StartsWith("ArrowTest"))
				{
					child.gameObject.SetActive(toSet);
				}
			}
		}
	}

	/// <summary>
	/// Each Add throws on a repeated key, so this must run only once per instance.
	/// </summary>
	private void createstrToSpriteDict()
	{
		dictStrToUISprite.Add("Sprite0",Sprite0);
		dictStrToUISprite.Add("Sprite1",Sprite1);
		dictStrToUISprite.Add("Sprite2",Sprite2);
		dictStrToUISprite.Add("Sprite3",Sprite3);
		dictStrToUISprite.Add("Sprite4",Sprite4);
		dictStrToUISprite.Add("Sprite5",Sprite5);
		dictStrToUISprite.Add("Sprite6",Sprite6);
		dictStrToUISprite.Add("Sprite7",Sprite7);
		dictStrToUISprite.Add("Sprite8",Sprite8);
		dictStrToUISprite.Add("Sprite9",Sprite9);dictStrToUISprite.Add("Sprite10",Sprite10);
		dictStrToUISprite.Add("Sprite11",Sprite11);
		dictStrToUISprite.Add("Sprite12",Sprite12);
		dictStrToUISprite.Add("Sprite13",Sprite13);
		dictStrToUISprite.Add("Sprite14",Sprite14);
		dictStrToUISprite.Add("Sprite15",Sprite15);
		dictStrToUISprite.Add("Sprite16",Sprite16);
		dictStrToUISprite.Add("Sprite17",Sprite17);
		dictStrToUISprite.Add("Sprite18",Sprite18);
		dictStrToUISprite.Add("Sprite19",Sprite19);
		dictStrToUISprite.Add("Sprite20",Sprite20);
		dictStrToUISprite.Add("Sprite21",Sprite21);
		dictStrToUISprite.Add("Sprite22",Sprite22);
		dictStrToUISprite.Add("Sprite23",Sprite23);
		dictStrToUISprite.Add("Sprite24",Sprite24);
		dictStrToUISprite.Add("Sprite25",Sprite25);
		dictStrToUISprite.Add("Sprite26",Sprite26);
		dictStrToUISprite.Add("Sprite27",Sprite27);
		dictStrToUISprite.Add("Sprite28",Sprite28);
		dictStrToUISprite.Add("Sprite29",Sprite29);
		dictStrToUISprite.Add("Sprite30",Sprite30);

		dictStrToUISprite.Add("Sprite31",Sprite31);
		dictStrToUISprite.Add("Sprite32",Sprite32);
		dictStrToUISprite.Add("Sprite33",Sprite33);
		dictStrToUISprite.Add("Sprite34",Sprite34);
		dictStrToUISprite.Add("Sprite35",Sprite35);
		dictStrToUISprite.Add("Sprite36",Sprite36);
		dictStrToUISprite.Add("Sprite37",Sprite37);
		dictStrToUISprite.Add("Sprite38",Sprite38);
		dictStrToUISprite.Add("Sprite39",Sprite39);
		dictStrToUISprite.Add("Sprite40",Sprite40);
		dictStrToUISprite.Add("Sprite41",Sprite41);
		dictStrToUISprite.Add("Sprite42",Sprite42);
		dictStrToUISprite.Add("Sprite43",Sprite43);
		dictStrToUISprite.Add("Sprite44",Sprite44);
		dictStrToUISprite.Add("Sprite45",Sprite45);
		dictStrToUISprite.Add("Sprite46",Sprite46);
		dictStrToUISprite.Add("Sprite47",Sprite47);
		dictStrToUISprite.Add("Sprite48",Sprite48);
		dictStrToUISprite.Add("Sprite49",Sprite49);
		dictStrToUISprite.Add("Sprite50",Sprite50);
		dictStrToUISprite.Add("Sprite51",Sprite51);
		dictStrToUISprite.Add("Sprite52",Sprite52);
		dictStrToUISprite.Add("Sprite53",Sprite53);
		dictStrToUISprite.Add("Sprite54",Sprite54);
	}

	public void setUp()
	{
		createstrToSpriteDict();
		StartCoroutine(waitCTM());
	}

	/// <summary>
	/// The x and y loops cover every cell, 5 columns by 11 rows, and pass each CTMGridState's enum
	/// name to setSpriteGrid.
	/// </summary>
	private IEnumerator waitCTM()
	{
		yield return new WaitForSeconds(0.3f);

		CatchTheMonkeyManager.CTMGridState[,] CTMMap = CatchTheMonkeyManager.CTMMap;
		string spriteName = string.Empty;
		for(int x = 0; x < 5; x ++)
		{
			for(int y = 0; y < 11; y ++)
			{
				spriteName = "Sprite" + (5*y+x).ToString();
				setSpriteGrid((CTMMap[x,y]).ToString(),spriteName);
			}
		}

		int xcood = _context.playerPositionCon.xCoord;
		int ycood = _context.playerPositionCon.yCoord;

		CatchTheMonkeyManager.Instance.initPos(xcood, ycood);
		// 4 and 10 are the highest x and y values the loops above reach.
		highLightEligibleMoves(xcood,ycood, 4,10);

		string otherPlayerspriteComplete = CatchTheMonkeyManager.Instance.findSpriteForOtherPlayer();
		string[] spritePlayerOther = null;

		if(otherPlayerspriteComplete != null) 
		{
			// The other player's position arrives as "xANDy"; for example "3AND7" is column 3, row
			// 7, which is Sprite38. int.Parse throws if either part is not a number.
			spritePlayerOther = otherPlayerspriteComplete.Split(new string[]{"AND"},StringSplitOptions.None);
			int tempxcood2 = int.Parse(spritePlayerOther[0]);
			int tempycood2 = int.Parse(spritePlayerOther[1]);
			CatchTheMonkeyManager.Instance.initOtherPlayerPos(tempxcood2, tempycood2, otherPlayerspriteComplete);
		}
		else
		{
			UnityEngine.Debug.LogError("Other player info is null");
		}
	}

	/// <summary>
	/// For each eligible move, one clone of prefabDirection goes under the player's cell showing
	/// only the arrow for that move's direction, so a cell with three legal moves gets three
	/// clones.
	/// </summary>
	public void highLightEligibleMoves(int x, int y, int maxx, int maxy)
	{
		eligMoves = CatchTheMonkeyManager.eligibleMoves(x, y, maxx, maxy);
		string tempPlayerCoordsStr = "Sprite" + (5*y+x).ToString();

		if(dictStrToUISprite.ContainsKey(tempPlayerCoordsStr))
		{
			foreach (KeyValuePair<string, string> Movekv in eligMoves)
			{
				// All arrows are hidden first and then only the one named for this move is shown;
				// the clone copies whatever state the prefab has at the moment AddChild is called.
				for(int j =0; j <prefabDirection.gameObject.transform.childCount; j++)
				{
					UnityEngine.Transform child =prefabDirection.gameObject.transform.GetChild(j);
					child.gameObject.SetActive(false);
				}
				
				for(int j =0; j <prefabDirection.gameObject.transform.childCount; j++)
				{
					UnityEngine.Transform child =prefabDirection.gameObject.transform.GetChild(j);
					if(Movekv.Value == "Up")
					{

						if(child.name == "up")
						{
							child.gameObject.SetActive(true);
						}

					}
					else if(Movekv.Value == "Down")
					{
						if(child.name == "down")
						{
							child.gameObject.SetActive(true);
						}
					}
					else if(Movekv.Value == "Left")
					{
						if(child.name == "left")
						{
							child.gameObject.SetActive(true);
						}

					}
					else if(Movekv.Value == "Right")
					{
						if(child.name == "right")
						{
							child.gameObject.SetActive(true);
						}
					}
				}

				// The clone is still added when no moves remain, just inactive, so setDirections
				// can later turn it on at this cell.
				if (_context.numMovesRemaining > 0)
				{
					prefabDirection.gameObject.SetActive(true);
					NGUITools.AddChild(dictStrToUISprite[tempPlayerCoordsStr].gameObject, prefabDirection);
				}
				else
				{
					prefabDirection.gameObject.SetActive(false);
					NGUITools.AddChild(dictStrToUISprite[tempPlayerCoordsStr].gameObject, prefabDirection);
				}
			}
		}

		// Every target cell gets an enabled MonkeyButtonAction, whether or not the player's cell
		// was found in the dictionary.
		foreach (KeyValuePair<string, string> Movekv in eligMoves)
		{
			attachOnClickViewModel(Movekv.Key);
		}
	}

	/// <summary>
	/// Undoes highLightEligibleMoves for the previous position: it clears the old cell except for
	/// player, other-player and animation children, then disables, but keeps, MonkeyButtonAction on
	/// the cells from the last eligMoves.
	/// </summary>
	public void unHighLightOldEligibleMovesAndRemoveOldPlayer(int xpla, int ypla)
	{
		string tempPlayerCoordsStr = "Sprite" + (5*ypla+xpla).ToString();
		if(dictStrToUISprite.ContainsKey(tempPlayerCoordsStr))
		{
			if (dictStrToUISprite[tempPlayerCoordsStr].gameObject.transform.childCount != 0)
			{
				destroyCTMchild(tempPlayerCoordsStr, "PlayerOther", "PlayerTest", "AnimationTestGrid", "LootAnimationTestGrid");
			}
		}

		foreach (KeyValuePair<string, string> Movekv in eligMoves)
		{
			UISprite tempUiSprite = dictStrToUISprite[Movekv.Key];

			if(tempUiSprite.gameObject.GetComponent<MonkeyButtonAction>()!= null)
			{
				MonkeyButtonAction monkeyButtonAction = tempUiSprite.gameObject.GetComponent<MonkeyButtonAction>();
				if(monkeyButtonAction != null)
				{
					monkeyButtonAction.enabled = false;
				}
			}
			
		}
	}

	/// <summary>
	/// An existing MonkeyButtonAction is re-enabled instead of adding another, so repeated
	/// highlights never stack components on one cell.
	/// </summary>
	public void attachOnClickViewModel(string spriteName)
	{
		UISprite tempUiSprite = dictStrToUISprite[spriteName];
		if(tempUiSprite.gameObject.GetComponent<MonkeyButtonAction>()!= null)
		{
			MonkeyButtonAction monkeyButtonAction = tempUiSprite.gameObject.GetComponent<MonkeyButtonAction>();
			if(monkeyButtonAction != null)
			{
				monkeyButtonAction.enabled = true;
			}
		}
		else
		{
			tempUiSprite.gameObject.AddComponent<MonkeyButtonAction>();
		}
	}


	/// <summary>
	/// ctmgridstate is a CTMGridState name; only "Monkey" and "LootCrate" add a child, and any
	/// other state leaves the cell as it is. It adds without clearing, which is why RefreshMap
	/// clears each cell first.
	/// </summary>
	public void setSpriteGrid(string ctmgridstate, string spriteName)
	{
		UISprite uiSprite = getUiSpriteMap(spriteName);
		if(ctmgridstate == "Monkey")
		{
			NGUITools.AddChild(dictStrToUISprite[spriteName].gameObject, prefabMonkey);
		}
		else if(ctmgridstate == "LootCrate")
		{
			NGUITools.AddChild(dictStrToUISprite[spriteName].gameObject, prefabLoot);
		}
	}

	public UISprite getUiSpriteMap(string spriteName)
	{
		return  dictStrToUISprite[spriteName];
	}



	/// <summary>
	/// Prefabs are loaded before Initialize, so the coroutine that Initialize starts can clone
	/// them; the stats call is skipped when _context is null.
	/// </summary>
	public void Awake()
	{
		prefabMonkey = SVAssetManager.Load<UnityEngine.GameObject>("UI-Prefabs-F2M/CatchTheMonkey/MonkeyTestGrid");
		prefabLoot = SVAssetManager.Load<UnityEngine.GameObject>("UI-Prefabs-F2M/CatchTheMonkey/LootTestGrid");
		prefabDirection = SVAssetManager.Load<UnityEngine.GameObject>("UI-Prefabs-F2M/CatchTheMonkey/ArrowTestGrid"); 
		CatchTheMonkeyManager.PlayerPosChanged += CatchTheMonkeyManager_PlayerPosChanged;
		CatchTheMonkeyManager.NumMovesReduced += CatchTheMonkeyManager_NumMovesReduced;
		CatchTheMonkeyManager.LootCaught += CatchTheMonkeyManager_LootCaught;
		CatchTheMonkeyManager.PlayerOtherPosChanged += CatchTheMonkeyManager_PlayerOtherPosChanged;
		CatchTheMonkeyManager.MonkeyCaught += CatchTheMonkeyManager_MonkeyCaught;
		CatchTheMonkeyManager.MapAddNew += CatchTheMonkeyManager_MapAddNew;
		NetStatus.ConnectionEvent += OnNetConnection;				

		if (!IsInitialized)
		{
			Initialize(null, null);
		}

		//Stats
		if(_context != null)
		{
			StatManager.Instance.TrackCount("CTM_001", "round_ui", "view", CatchTheMonkeyManager.RoundNum.ToString(), _context.mapId.ToString(), 1);
		}
	}
	/// <summary>
	/// Static events keep a reference to this instance's handlers; each subscription made in Awake
	/// is removed here so a destroyed view is not called back.
	/// </summary>
	protected override  void OnDestroy()
	{
		base.OnDestroy();
		CatchTheMonkeyManager.PlayerPosChanged -= CatchTheMonkeyManager_PlayerPosChanged;
		CatchTheMonkeyManager.NumMovesReduced -= CatchTheMonkeyManager_NumMovesReduced;
		CatchTheMonkeyManager.LootCaught -= CatchTheMonkeyManager_LootCaught;
		CatchTheMonkeyManager.PlayerOtherPosChanged -= CatchTheMonkeyManager_PlayerOtherPosChanged;
		CatchTheMonkeyManager.MonkeyCaught -= CatchTheMonkeyManager_MonkeyCaught;
		CatchTheMonkeyManager.MapAddNew -= CatchTheMonkeyManager_MapAddNew;
		NetStatus.ConnectionEvent -= OnNetConnection;
	}

	/// <summary>
	/// The online flag is not used: the dialog is closed whenever the quick connectivity check
	/// fails, and a missing SVDialog is only logged.
	/// </summary>
	private void OnNetConnection(bool online)
	{
		if(!SocialManager.FastConnectivityCheck())
		{
			SVDialog dialog = GetComponent<SVDialog>();			
			if(dialog == null)
			{
				SVDebugLog.SplunkLogError("CatchTheMonkeyMainUIViewModel.OnNetConnection name=" + this.name + " no SVDialog component!");
				return;
			}
			dialog.CloseDialog(false, false);		
		}
	}

	/// <summary>
	/// An old position of (-10, -10) means first placement: the player is shown and snapped to the
	/// cell with a zero-length tween, and no cell is cleared or highlighted. For a real move such
	/// as (1,2) to (1,3), Sprite11 is cleared, the player tweens over 0.2 seconds to Sprite16,
	/// Sprite16 loses all but its player and animation children, and new moves are highlighted
	/// there.
	/// </summary>
	protected void CatchTheMonkeyManager_PlayerPosChanged(int oldx, int oldy, int x, int y)
	{
		string oldPlayerCoordsStr = "Sprite" + (5*oldy+oldx).ToString();
		string tempPlayerCoordsStr = "Sprite" + (5*y+x).ToString();// so that 11 sprites in the dict are for 5 columns

		if(oldx != -10 || oldy != -10)
		{
			unHighLightOldEligibleMovesAndRemoveOldPlayer(oldx, oldy);
		}

		// _context.player2positionCood is parsed as "xANDy" on every move, so it must be set
		// before this event fires.
		string[] spritePlayer2 = _context.player2positionCood.Split(new string[]{"AND"},StringSplitOptions.None);
		int player2x = int.Parse(spritePlayer2[0]);
		int player2y = int.Parse(spritePlayer2[1]);
		Vector3 dest =  dictStrToUISprite[tempPlayerCoordsStr].transform.position;

		// When both players share a cell, this token moves 0.07 to the left and the other player's
		// handler moves its token 0.07 to the right, so the two sit side by side.
		if(x == player2x && y == player2y)
		{
			dest.x -= 0.07f;
		}

		if( (oldx == -10 && oldy == -10) || dictStrToUISprite.ContainsKey(oldPlayerCoordsStr))
		{
			if(dictStrToUISprite.ContainsKey(tempPlayerCoordsStr))
			{
				ZTween.Sequence Animsequence = ZTween.CreateSequence(true);
				if(oldx != -10 || oldy != -10)
				{
					Animsequence.MoveTo(prefabPlayer, dest, 0.2f, ZTween.Ease.EaseInQuad);
				}

				if(oldx != -10 || oldy != -10)
				{
					destroyCTMchild(tempPlayerCoordsStr, "Player", "AnimationTestGrid", "LootAnimationTestGrid");
				}
					
				if(oldx == -10 && oldy == -10)
				{
					prefabPlayer.SetActive(true);	
					Animsequence.MoveTo(prefabPlayer, dest, 0.0f, ZTween.Ease.EaseInQuad);
				}

				if(oldx != -10 || oldy != -10)
				{
					highLightEligibleMoves(x,y,4,10);
				}
			}
		}
	}

	/// <summary>
	/// On success, one loot doober is sprayed from the crate's cell position.
	/// </summary>
	protected void CatchTheMonkeyManager_LootCaught(bool success, int x, int y)
	{
		if(success)
		{
			string lootCoordsStr = "Sprite" + (5*y+x).ToString();
			if(dictStrToUISprite.ContainsKey(lootCoordsStr))
			{
				Vector3 cratePos =  dictStrToUISprite[lootCoordsStr].transform.position;
				SprayUIDoober("Ctm_loot", 1, cratePos, "ctm_loot_p1");
			}
		}
	}

	/// <summary>
	/// Rebuilds monkeys and loot from the map, then places the other player again from the "xANDy"
	/// string in _context.
	/// </summary>
	protected void CatchTheMonkeyManager_MapAddNew()
	{
		RefreshMap();
		string[] spritePlayer2 = null;
		spritePlayer2 = _context.player2positionCood.Split(new string[]{"AND"},StringSplitOptions.None);
		CatchTheMonkeyManager.Instance.initOtherPlayerPos(int.Parse(spritePlayer2[0]), int.Parse(spritePlayer2[1]), _context.player2positionCood);
	}

	/// <summary>
	/// oldPos is only tested for being empty. If it is empty and _context holds an old position,
	/// the token is snapped there and then tweened over 1.5 seconds to the new cell; otherwise it
	/// tweens over 0.2 seconds from wherever it stands.
	/// </summary>
	protected void CatchTheMonkeyManager_PlayerOtherPosChanged(string oldPos, int x, int y)
	{
		string tempOtherPlayer2Coords = "Sprite" + (5*y+x).ToString();
		string[] spritePlayer2Old = null;
		ZTween.Sequence animSequence = ZTween.CreateSequence(true);
		prefabOtherPlayer.SetActive(true);
		string tempOtherPlayerOldCoords = string.Empty;
		if(string.IsNullOrEmpty(oldPos) && !string.IsNullOrEmpty(_context.player2positionOldCood))
		{
			spritePlayer2Old = _context.player2positionOldCood.Split(new string[]{"AND"},StringSplitOptions.None);
			int tempplayerOld2x = (int.Parse(spritePlayer2Old[0]));
			int tempplayerOld2y = (int.Parse(spritePlayer2Old[1]));

			tempOtherPlayerOldCoords = "Sprite" + (5*tempplayerOld2y+tempplayerOld2x).ToString();
		}

		if(!string.IsNullOrEmpty(tempOtherPlayerOldCoords))
		{
			animSequence.MoveTo(prefabOtherPlayer, dictStrToUISprite[tempOtherPlayerOldCoords].transform.position, 0f, ZTween.Ease.EaseInQuad);
		}

		Vector3 dest =  dictStrToUISprite[tempOtherPlayer2Coords].transform.position;

		if(_context.playerPositionCon.xCoord == x && _context.playerPositionCon.yCoord == y)
		{
			dest.x += 0.07f;
		}
		if(!string.IsNullOrEmpty(tempOtherPlayerOldCoords))
		{
			animSequence.MoveTo(prefabOtherPlayer, dest, 1.5f, ZTween.Ease.EaseInQuad);
		}
		else
		{
			animSequence.MoveTo(prefabOtherPlayer, dest, 0.2f, ZTween.Ease.EaseInQuad);
		}

		// Both stored positions become the new one, so the next call starts from this cell.
		_context.setOtherOldCood(x + "AND" + y);
		_context.setOtherCood(x + "AND" + y);
	}

	/// <summary>
	/// On success, the caught cell loses every child except its arrow clones, and then one monkey
	/// doober is sprayed from it.
	/// </summary>
	protected void CatchTheMonkeyManager_MonkeyCaught(bool success, int x, int y)
	{
		if(success)
		{
			string monkeyCoordsStr = "Sprite" + (5*y+x).ToString();
			destroyCTMchild(monkeyCoordsStr, "ArrowTestGrid");
			if(dictStrToUISprite.ContainsKey(monkeyCoordsStr))
			{
				Vector3 monkeyPos =  dictStrToUISprite[monkeyCoordsStr].transform.position;
				SprayUIDoober("Ctm_monkey", 1, monkeyPos, "ctm_monkey_p1");
			}
		}
	}

	/// <summary>
	/// At zero moves the arrows at the player's cell are hidden and, once the FTUE is complete, the
	/// manager is asked to update the position with null; any other count shows the arrows.
	/// </summary>
	protected  void CatchTheMonkeyManager_NumMovesReduced(int numberMoves)
	{
		if(numberMoves == 0)
		{
			setDirections(false);
			if(CatchTheMonkeyManager.IsFtueComplete())
			{
				CatchTheMonkeyManager.Instance.UpdatePosition(null);				
			}
			
		}
		else
		{
			setDirections(true);
		}
	}

	/// <summary>
	/// Creates amount doobers at position, each one moved to offsetPosition, paused for 0.1
	/// seconds, kept off the map and aimed at the HUD target dooberTarget, with disableGrant set.
	/// </summary>
	static private void SprayUIDoober(string item, int amount, Vector3 position, string dooberTarget) 
	{

		Vector3 offsetPosition = position + new Vector3(0,0,-1);//this is to bring it forward, so doeber shows in foreground
		for (int i=0; i<amount; i++) 
		{
			GameObject obj = SVUIManager.Instance.CreateDooberForResource(item, 1, position, 1f);
			const float offsetDuration = 1.5f;
			const float offsetTime = 0.1f;
			SVDoober doober = obj.GetComponent<SVDoober>();

			doober.disableGrant = true;
			doober.transform.position =  offsetPosition;
			doober.PauseTime = offsetTime;
			doober.DisperseOnMap = false;
			doober.TextColor = new Color(0, 0, 0);
			doober.AllowMaxOverflow = true;
			doober.DestinationIsHud = true;
			doober.DooberTargetId = dooberTarget;
		}
	}


	/// <summary>
	/// Clears all 55 cells except their arrow clones, then re-adds a monkey or loot child wherever
	/// CTMMap calls for one, so cells that have become empty stay empty.
	/// </summary>
	public void RefreshMap()
	{
		CatchTheMonkeyManager.CTMGridState[,] CTMMap = CatchTheMonkeyManager.CTMMap;
		for(int x = 0; x < 5; x ++)
		{
			for(int y = 0; y < 11; y ++)
			{
				string  monkeyLootCoordsStr = "Sprite" + (5*y+x).ToString();
				if(dictStrToUISprite[monkeyLootCoordsStr].gameObject.transform.childCount != 0)
				{
					destroyCTMchild(monkeyLootCoordsStr, "ArrowTestGrid");
				}

				if(CTMMap[x,y] == CatchTheMonkeyManager.CTMGridState.Monkey )
				{
					setSpriteGrid (CatchTheMonkeyManager.CTMGridState.Monkey.ToString(), monkeyLootCoordsStr);
				}
				else if( CTMMap[x,y] == CatchTheMonkeyManager.CTMGridState.LootCrate)
				{
					setSpriteGrid (CatchTheMonkeyManager.CTMGridState.LootCrate.ToString(), monkeyLootCoordsStr);
				}
			}
		}
	}
}
