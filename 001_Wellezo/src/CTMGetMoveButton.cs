/*
 * On press, sets clickIndex from the name of the object three levels up, then sets the shared
 * context's moves to 5.
 */
using UnityEngine;

public class CTMGetMoveButton : SVButtonAction
{
	public string clickIndex = "hey";
	
	protected override void PerformAction()
	{
		Debug.LogError("Coming here ---");
		
		base.PerformAction();
		string PrentName = findParentOfGrandParent();
		
		// Prefix checks keep the previous clickIndex when no prefix matches.
		if(PrentName.StartsWith("Card1"))
		{
			clickIndex = "one";
		}
		else if(PrentName.StartsWith("Card2"))
		{
			clickIndex = "two";
		}
		else if(PrentName.StartsWith("Card3"))
		{
			clickIndex = "three";
		}
		
		Debug.LogError("The parens is "+PrentName);
	
		CatchTheMonkeyManager.Instance.MyContext.setMoves(5);
	}
	
	private string findParentOfGrandParent()
	{
		// Needs at least three ancestors, or this throws.
		return gameObject.transform.parent.parent.parent.name;
	}
}
