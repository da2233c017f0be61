/// <summary>
/// Raises a named inventory's item of the given resource type to at least the configured amount
/// through InventoryHelper, then completes at once.
/// </summary>
[PreserveAttribute(AllMembers = true)]
public class EnsureMinimumResource : SVProtoActionController
{
	public string inventoryName;
	public string resourceType;
	public int amount;

    public EnsureMinimumResource(SVProtoAction data) : base(data)
    {
    	inventoryName = data.param1;
    	resourceType = data.param2;
    	amount = GetInt(data.param3);
    }

    public override void Start()
    {
		InventoryHelper.SetItemMinimumTo(inventoryName, resourceType, amount, "EnsureMinimumResourceAction");
    	_isComplete = true;
    }
    
    public override void ForceComplete()
    {
    	base.ForceComplete();
    	
    	// Applies the minimum only when _hasStarted is false, so an action forced to finish before
    	// Start still leaves the inventory at the minimum.
    	if (!_hasStarted)
    	{
    		InventoryHelper.SetItemMinimumTo(inventoryName, resourceType, amount, "EnsureMinimumResourceAction");
    	}
    }
    
}
