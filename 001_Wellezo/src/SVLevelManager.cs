using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's level. It follows the player's experience, the "xp" item: when its amount reaches
/// the next level's xpRequirement, the level goes up and LevelUp is raised once for each level
/// gained. The level is kept in the player's save.
/// </summary>
public class SVLevelManager : MonoBehaviour, IUserBlobCallbacks2
{
	public const string XpItemId = "xp";

	public static event LevelUpHandler LevelUp;

	public static SVLevelManager Instance { get; private set; }

	public int Level { get; private set; } = 1;

	public void Awake()
	{
		if (Instance == this)
		{
			return;
		}
		Instance = this;
		SVEngineNotifications.ResourceChanged += OnResourceChanged;
		SVGameManager.Instance.RegisterComponentForUserBlob(this);
	}

	private void OnDestroy()
	{
		SVEngineNotifications.ResourceChanged -= OnResourceChanged;
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>The highest level the game data defines (1 when it defines none).</summary>
	public static int GetMaxLevel()
	{
		return SVProtoDatabase.GetDataByType<ProtoLevel>(false).Values.Select(l => l.level).DefaultIfEmpty(1).Max();
	}

	/// <summary>Whether the player has reached the last level, where the end-game rules apply.</summary>
	public bool isEGOon()
	{
		return Level >= GetMaxLevel();
	}

	private void OnResourceChanged(string inventoryName, string itemName, int amount, int delta, bool updateHud)
	{
		if (itemName != XpItemId)
		{
			return;
		}
		Dictionary<int, ProtoLevel> levels = SVProtoDatabase.GetDataByType<ProtoLevel>(false).Values.GroupBy(l => l.level).ToDictionary(g => g.Key, g => g.First());
		ProtoLevel next;
		bool levelled = false;
		while (levels.TryGetValue(Level + 1, out next) && amount >= next.xpRequirement)
		{
			Level = next.level;
			levelled = true;
			LevelUp?.Invoke(this, next);
		}
		if (levelled)
		{
			SVGameManager.RequestSaveUserBlob();
		}
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var data = new BlobSaveDictionary();
		data.Add("level", Level);
		return data;
	}

	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		object level;
		if (membersAndValues != null && membersAndValues.TryGetValue("level", out level))
		{
			Level = Convert.ToInt32(level);
		}
	}
}
