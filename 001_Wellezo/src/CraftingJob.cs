/// <summary>
/// One job in a workshop's crafting queue, as a queue slot (CraftingQueueSlotModel) holds it. The
/// slot only keeps and clears it; what a job carries is read by the crafting dialog of the rest of
/// the game, which this fragment does not hold, so no member is written here.
/// </summary>
public class CraftingJob
{
}
