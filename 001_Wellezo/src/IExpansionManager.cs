/// <summary>
/// Queries, by x and y coordinates, whether a cell is an expansion and purchased.
/// </summary>
public interface IExpansionManager
{
    bool IsPurchased(int x, int y);

    bool IsExpansion(int x, int y);
}
