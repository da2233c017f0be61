/// <summary>
/// Holds the state of one crafting queue slot: its premium cost, its workshop and its job. The
/// constructor binds only the workshop, and reset clears every field back to empty defaults.
/// </summary>
public class CraftingQueueSlotModel
{
    public enum STATE
	{
		EMPTY,
		EMPTY_FIRST,
		FULL_WAITING,
		FULL_CRAFTING,
		PURCHASE
	}

    public CraftingQueueSlotModel.STATE state;

    public int premiumCost;

    public WorkshopCollect workshop;

    public CraftingJob job;

    public bool wasJustAdded;

    public CraftingQueueSlotModel(WorkshopCollect inWorkshop)
	{
		this.workshop = inWorkshop;
	}

    public void reset()
	{
		this.state = CraftingQueueSlotModel.STATE.EMPTY;
		this.premiumCost = 0;
		this.workshop = null;
		this.job = null;
		this.wasJustAdded = false;
	}
}
