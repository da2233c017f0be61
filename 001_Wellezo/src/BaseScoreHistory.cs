/*
 * Keeps a score and a list of item/amount reward pairs, and converts both to and from a loosely
 * typed dictionary blob. Restoring reads "score" and rebuilds the reward list through ReadRewards,
 * which drops malformed entries. Saving writes the score plus a list of item/amount dictionaries
 * built by GetRewardsForSave. Both methods are virtual, so subclasses can extend what is saved and
 * restored.
 */
using System;
using System.Collections.Generic;

public class BaseScoreHistory
{
    protected int _score;
    protected List<KeyValuePair<string, int>> _rewards;
    public BaseScoreHistory()
    {
    }
    /// <summary>
    /// Restores right away, so a null dictionary fails here, because ReadRewards calls ContainsKey
    /// on it.
    /// </summary>
    public BaseScoreHistory(Dictionary<string, object> restoreData)
    {
        RestoreFromBlobData(restoreData);
    }

    public int Score
    {
        get
        {
            return _score;
        }
        set
        {
            _score = value;
        }
    }
    /// <summary>
    /// Returns the live list, not a copy; after the parameterless constructor it stays null until a
    /// restore runs.
    /// </summary>
    public List<KeyValuePair<string, int>> Rewards {
        get
        {
            return _rewards;
        }
    }
    protected List<KeyValuePair<string, int>> ReadRewards(Dictionary<string, object> data) {
        List<KeyValuePair<string, int>> result = new List<KeyValuePair<string, int>>(0);
        if (!data.ContainsKey("rewards"))
        {
            return result;
        }
        List<object> rewards = data["rewards"] as List<object>;
        if (rewards == null)
        {
            return result;
        }
        // A missing or non-list "rewards" value has already returned an empty list; an entry is
        // kept only if it is a dictionary with a string "item" and an int or long "amount", so
        // {"item":"coin","amount":5L} becomes ("coin", 5).
        foreach (var r in rewards)
        {
            if (!(r is Dictionary<string, object>))
            {
                continue;
            }
            Dictionary<string, object> rewardData = r as Dictionary<string, object>;
            if (!rewardData.ContainsKey("item") || !rewardData.ContainsKey("amount"))
            {
                continue;
            }
            // check for types. this is still blob, so ints might have been converted to long
            if (!(rewardData["item"] is string) || (!(rewardData["amount"] is int) && !(rewardData["amount"] is long)))
            {
                continue;
            }
            // Convert.ToInt32 throws OverflowException for a long outside the int range, which
            // aborts the whole restore.
            KeyValuePair<string, int> reward = new KeyValuePair<string, int>(rewardData["item"] as string, System.Convert.ToInt32(rewardData["amount"]));
            result.Add(reward);
        }
        return result;
    }
    protected BlobSaveList GetRewardsForSave() {
        BlobSaveList rewards = new BlobSaveList();
        if (_rewards == null || _rewards.Count == 0) {
            return rewards;
        }
        foreach (var reward in _rewards)
        {
            BlobSaveDictionary element = new BlobSaveDictionary();
            // Entries with a null or empty item are skipped, so they are lost on a save and
            // reload.
            if (string.IsNullOrEmpty(reward.Key)) {
                continue;
            }
            element.Add("item", reward.Key);
            element.Add("amount", reward.Value);
            rewards.Add(element);
        }
        return rewards;
    }

    public virtual void RestoreFromBlobData(Dictionary<string, object> data)
    {
        _score = data.GetOrDefault("score", 0);
        _rewards = ReadRewards(data);
    }
    public virtual BlobSaveDictionary GetBlobDataToSave()
    {
        return new BlobSaveDictionary
        {
            { "score", _score }, { "rewards", GetRewardsForSave() }
        };
    }
}
