/// <summary>
/// Supplies the point rewards for single, double and triple bingos. Each property reads the current
/// event's proto config through the manager singleton on every access, with no caching. Awake and
/// Initialize both return early once initialized, so initialization runs only once.
/// </summary>
public class Connect4EventV2BingoPoints : ViewModelBase
{
    public Connect4EventV2BingoPoints()
    {
    }
    public override void Initialize(ViewModelBase parent, params object[] models)
    {
        if (this.IsInitialized)
        {
            return;
        }
        base.Initialize(parent, models);
    }

    public void Awake()
    {
        if (this.IsInitialized)
        {
            return;
        }
        // Passing null to the params parameter gives a null models array, not an array holding one
        // null.
        this.Initialize(null, null);
    }

    public int SingleBingoPoint
    {
        get
        {
            // Zero is passed to EvaluateOrDefault as the fallback value; the manager and its
            // context must already exist, or this throws.
            return Connect4EventV2Manager.Instance.Connect4Context.ProtoConnect4Event.pointsReward1x.
                EvaluateOrDefault(0);
        }
    }

    public int DoubleBingoPoint
    {
        get
        {
            return Connect4EventV2Manager.Instance.Connect4Context.ProtoConnect4Event.pointsReward2x.
                EvaluateOrDefault(0);
        }
    }

    public int TripleBingoPoint
    {
        get
        {
            return Connect4EventV2Manager.Instance.Connect4Context.ProtoConnect4Event.pointsReward3x.
                EvaluateOrDefault(0);
        }
    }
}
