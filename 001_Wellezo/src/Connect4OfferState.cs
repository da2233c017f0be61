/// <summary>
/// Offer progress states with explicit values 0 to 3; Incomplete is the default.
/// </summary>
public enum Connect4OfferState
{
    Incomplete = 0,
    Fulfilled = 1,
    Complete = 2,
    Disabled = 3
}
