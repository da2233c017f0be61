/// <summary>
/// A help request a player asked of their neighbours or club (the wholesaler's visit requests, kept
/// by SocialHelpManager). The club chat's help tile for a visit request carries it as its second
/// model; without one the tile's visit button does nothing.
/// </summary>
public class SocialHelpRequest
{
}
