/// <summary>
/// Spawns the daily treasure chest on a named object. Start completes only if SpawnChest succeeds.
/// A missing object or a missing DailyTreasureChest component logs an error and leaves the action
/// incomplete.
/// </summary>
[PreserveAttribute(AllMembers = true)]
public class SpawnTreasureChestAction : SVProtoActionController
{
    /// <summary>
    /// Serialized by protobuf-net under field number 3.
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public string gameObjectName;
    
    public SpawnTreasureChestAction(SVProtoAction data) : base(data)
	{
		gameObjectName = data.param1;
	}

	public override void Start()
	{	
	    if (SpawnChest())
	    {
    		_isComplete = true;
	    }
	}
	
	private bool SpawnChest()
	{
		UnityEngine.GameObject chestSourceGameObject = GameActionUtils.FindObjectByName(gameObjectName);
	
		if (chestSourceGameObject == null)
		{
		    GameProtoActions.LogError("SpawnTreasureChestAction could not find target game object: " + gameObjectName);
		    return false;
		}
		
		DailyTreasureChest chest = chestSourceGameObject.GetComponent<DailyTreasureChest>();
				
		if (chest != null)
		{
			// Returns true right after calling SpawnTreasureChest(true); success here means only
			// that the component was found.
			chest.SpawnTreasureChest(true);
			return true;
		}
		
		GameProtoActions.LogError("SpawnTreasureChestAction : DailyTreasureChest missing : " + gameObjectName);
		return false;
	}
	
    public override void ForceComplete()
    {
    	base.ForceComplete();
    	
    	// A forced completion spawns the chest only when Start never ran and ignores the result,
    	// so a chest already spawned by Start is not spawned again.
    	if (!_hasStarted)
    	{
    	    SpawnChest();
		}
    }
}
