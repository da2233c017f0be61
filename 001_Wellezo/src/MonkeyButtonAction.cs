using UnityEngine;

/// <summary>
/// Plays a fight or loot effect on the tapped tile, then asks the manager to move there; nothing
/// happens while the manager reports it cannot move.
/// </summary>
public class MonkeyButtonAction : SVButtonAction
{
	// Single monkey action animation
	private GameObject prefabFightVfx;
	// Loot drop action animation
	private GameObject prefabLootVfx;
	
	protected override void PerformAction()
	{
		if(CatchTheMonkeyManager.Instance.CanMove() == false)
		{
			return;
		}
		// Get the current grid state array so we know if we had a monkey in the
		// current spot that was selected and can thus play the appropriate particle
		// FX
		CatchTheMonkeyManager.CTMGridState[,] curMap = CatchTheMonkeyManager.CTMMap;
		
		// perform the parent action
		base.PerformAction();
		
		// Get the selection position and check to make sure we were able to find it
		int xPos;
		int yPos;
		if(CatchTheMonkeyManager.Instance.getPositionOfSprite(gameObject.name, out xPos, out yPos))
		{
			// If at this point we see ourselves in the ftue complete state then we know
			// that the incoming selection landed on either a monkey or a crate so we need
			// to play the right animation
			if(CatchTheMonkeyManager.IsFtueComplete())
			{
				if(curMap[xPos, yPos] == CatchTheMonkeyManager.CTMGridState.Monkey ||
					curMap[xPos, yPos] == CatchTheMonkeyManager.CTMGridState.LootCrate)
				{
					// Add a monkey action
					if(curMap[xPos, yPos] == CatchTheMonkeyManager.CTMGridState.Monkey)
					{
						// The effect is parented under this button, so it follows and is destroyed
						// with the tile.
						NGUITools.AddChild(gameObject, this.prefabFightVfx);
					}
					// Add the loot drop action
					else if(curMap[xPos, yPos] == CatchTheMonkeyManager.CTMGridState.LootCrate)
					{
						NGUITools.AddChild(gameObject, this.prefabLootVfx);
					}
				}
			}
		}
		
		// Called even when the tile position is not found, so the move request does not depend on
		// the effect lookup.
		CatchTheMonkeyManager.Instance.moveToSprite(gameObject.name);
	}
	
	private void Awake() 
	{
		prefabFightVfx = SVAssetManager.Load<GameObject>("UI-Prefabs-F2M/CatchTheMonkey/AnimationTestGrid");
		prefabLootVfx = SVAssetManager.Load<GameObject>("UI-Prefabs-F2M/CatchTheMonkey/LootAnimationTestGrid");
	}
}
