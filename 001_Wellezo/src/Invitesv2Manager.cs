using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The rewards for story moments that invited friends reach: it keeps the quests each sender has
/// been rewarded for and the market item each invite tag was first seen on (the save keeps both),
/// so that no invite rewards twice.
/// </summary>
public class Invitesv2Manager : MonoBehaviour, IUserBlobCallbacks2
{
	private readonly Dictionary<string, string> _marketIdsByTag = new Dictionary<string, string>();
	private readonly Dictionary<string, List<int>> _rewardedQuestsBySender = new Dictionary<string, List<int>>();

	public static Invitesv2Manager Instance { get; private set; }

	public void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		SVGameManager.Instance.RegisterComponentForUserBlob(this);
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>Whether the tag is unseen or was first seen on this market item.</summary>
	public bool GiftIsValidMarketID(string tag, string marketId)
	{
		string known;
		return !_marketIdsByTag.TryGetValue(tag, out known) || known == marketId;
	}

	/// <summary>Whether the sender has not yet rewarded this player for the quest.</summary>
	public bool CanAcceptReward(string senderPID, int questID, string tag, string marketId)
	{
		List<int> quests;
		return !_rewardedQuestsBySender.TryGetValue(senderPID, out quests) || !quests.Contains(questID);
	}

	public void SetMarketIDForTag(string tag, string marketId)
	{
		_marketIdsByTag[tag] = marketId;
	}

	public void AddRewardToDict(string senderPID, int questID)
	{
		List<int> quests;
		if (!_rewardedQuestsBySender.TryGetValue(senderPID, out quests))
		{
			_rewardedQuestsBySender[senderPID] = quests = new List<int>();
		}
		quests.Add(questID);
	}

	public BlobSaveDictionary GetBlobDataToSave()
	{
		var tags = new BlobSaveDictionary();
		foreach (KeyValuePair<string, string> tag in _marketIdsByTag)
		{
			tags.Add(tag.Key, tag.Value);
		}
		var rewards = new BlobSaveDictionary();
		foreach (KeyValuePair<string, List<int>> sender in _rewardedQuestsBySender)
		{
			rewards.Add(sender.Key, string.Join(",", sender.Value));
		}
		var data = new BlobSaveDictionary();
		data.Add("marketIdsByTag", tags);
		data.Add("rewards", rewards);
		return data;
	}

	public void RestoreFromBlobData(Dictionary<string, object> membersAndValues)
	{
		_marketIdsByTag.Clear();
		_rewardedQuestsBySender.Clear();
		foreach (KeyValuePair<string, object> tag in membersAndValues.GetOrDefault("marketIdsByTag", new Dictionary<string, object>()))
		{
			_marketIdsByTag[tag.Key] = tag.Value as string;
		}
		foreach (KeyValuePair<string, object> sender in membersAndValues.GetOrDefault("rewards", new Dictionary<string, object>()))
		{
			_rewardedQuestsBySender[sender.Key] = ((string)sender.Value).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
		}
	}
}
