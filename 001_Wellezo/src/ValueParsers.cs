using BreakInfinity;
using CYVELIA.Audio;

/// <summary>
/// Classes that implement this interface, allow for us to
/// string[] serialize them from the GFDL Lua side. 
/// 
/// see... WatchToEarnRewards as an example of this.
/// </summary>
public interface IValueParser
{
    /// <summary>
    /// Called by the system that deserializes lua data when 
    /// desserializing our unique object implementation.
    /// </summary>
    /// <param name="unparsedValues">The raw array of string data</param>
    /// <returns>True if successful deserialized.</returns>
    bool Parse(string[] unparsedValues);
}

#region Watch to Earn rewards
/// <summary>
/// Stores the item and amount to give to the player and 
/// the logic needed to deserialize from lua.
/// </summary>
public class WatchToEarnRewards : IValueParser
{
    public const string SINGULAR_LOCKEY = "WatchToEarn_RewardItem";
    public const string PLURAL_LOCKEY = "WatchToEarn_RewardItems";
    public int Amount = default(int);
    public string RewardName = default(string);

    /// <summary>
    /// Premium-currency rewards above this amount are rejected by Parse.
    /// </summary>
    private const int HARD_COST_MAX = 3; //NOTE: Hardcoded client-side edge-case limit to prevent the loss of HC.

    public WatchToEarnRewards() { }
    public WatchToEarnRewards(string name, int amount)
    {
        RewardName = name;
        Amount = amount;
    }

    public bool Parse(string[] unparsedValues)
    {
        // Expects exactly two entries, the item id and then the amount.
        if (unparsedValues.Length != 2)
        {

            return false;
        }

        // RewardName is assigned before validation, so a failed parse can leave a partial value
        // behind.
        RewardName = unparsedValues[0];

        //NOTE: Check BS_SVGameBase.LoadWatchToEarnProto() and the database class file for Prime Item to verify this data entity exists.
        if (SVProtoDatabase.GetDataByTypeAndId<ProtoInventoryItem>(RewardName) == null)
        {
            return false;
        }

        // TryParse writes Amount even on failure, setting it to zero.
        if (!int.TryParse(unparsedValues[1], out Amount))
        {
            return false;
        }

        // Zero and negative amounts are rejected.
        if (Amount <= 0)
        {

            return false;
        }

        /*NOTE: Hardcoded check in case the server reward table somehow tries to give out more hardcosy than the cap on the 
         * client which can straight up delete HC from the player's total. Also we don't have a regular cap for ANY Prime
         * item because there is no limit to inventory so having this hardcoded check is fine for an edge case. */
        if (RewardName == (string)SVProtoDatabase.GetSetting("HardCostCurrency") && Amount > HARD_COST_MAX)
        {
            return false;
        }

        return true;
    }
}
#endregion
