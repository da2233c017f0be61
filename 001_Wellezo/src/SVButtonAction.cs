/*
 * Base button behaviour that receives hover, press and click messages and runs PerformAction only
 * for the one event matching trigger, and only while the component is enabled.
 */
using UnityEngine;

public class SVButtonAction : MonoBehaviour
{
	public SVButtonTrigger	trigger;

	public void OnHover(bool isOver)
	{
		if (enabled)
		{
			if (isOver && trigger == SVButtonTrigger.OnMouseOver ||
			    !isOver && trigger == SVButtonTrigger.OnMouseOut)
			{
				PerformAction();
			}
		}
	}

	public void OnPress( bool isPressed)
	{
		if (enabled)
		{
			// Press, release and click play the tap sound; hover triggers do not.
			if (isPressed && trigger == SVButtonTrigger.OnPress ||
			   !isPressed && trigger == SVButtonTrigger.OnRelease)
			{
                SVEngineNotifications.RaiseSound("sndTap", null);
				PerformAction(); 			
			}
		}
	}

	public void OnClick()
	{
		if (enabled && trigger == SVButtonTrigger.OnClick)
		{
            SVEngineNotifications.RaiseSound("sndTap", null);
			PerformAction();
		}
	}

	/// <summary>
	/// Overrides call the base so the button action notification is still raised.
	/// </summary>
	protected virtual void PerformAction()
	{
        SVEngineNotifications.RaiseButtonAction(this);
	}
}
